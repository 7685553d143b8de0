/*
 * Builds Unity colors from channel values on a 0 to 255 scale by dividing each by 255.
 */
using UnityEngine;

public class Colors : MonoBehaviour
{
    public static Color RGBA(float r, float g, float b, float a)
    {
        float redVal = r / 255f;
        float greenVal = g / 255f;
        float blueVal = b / 255f;
        float alVal = a / 255f;

        return new Color(redVal, greenVal, blueVal, alVal);
    }

    public static Color RGB(float r, float g, float b)
    {
        float redVal = r / 255f;
        float greenVal = g / 255f;
        float blueVal = b / 255f;

        // Alpha is fixed at fully opaque.
        return new Color(redVal, greenVal, blueVal, 1);
    }

    public static Color Alpha(Color color, float a)
    {   

        // Keeps the given color's RGB and replaces only alpha, so a = 128 gives about 0.5.
        return new Color(color.r, color.g, color.b, a / 255f);
    }
}
