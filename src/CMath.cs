/*
 * Static helpers for a signed angle between two vectors and for percentage arithmetic.
 */
using UnityEngine;

public class CMath
{
    public static float GetAngle(Vector3 angle1, Vector3 angel2)
    {
        var angle = Vector3.Angle(angle1, angel2);
        // A negative cross-product y flips the sign, so turning one way around the vertical axis
        // gives 30 and the other way -30.
        if (Vector3.Cross(angle1, angel2).y < 0)
        {
            angle = -angle;
        }
        return angle;
    }

    public static float GetPercentage(float number)
    {
        return 100 / number;
    }

    public static int GetPercentage(int value, int percentageValue)
    {
        // Integer math truncates: 15 percent of 7 gives 105 / 100 = 1.
        return (percentageValue * value) / 100;
    }
}
