using UnityEngine;
using System;

public class SwipeGesture : MonoBehaviour
{

    private Vector2 startPos;
    private Vector2 endPos;
    private float startTime;
    private float endTime;

    // Mininum velocity in pixel/second for the movement to be considered a swipe
    private float minVelocity = 500.0f;

    // Mininum distance in pixels for the movement to be considered a swipe
    private float minSwipeDistance = 20.0f;

    // Vector2.right
    private Vector2 mXAxis = new Vector2(1.0f, 0);

    // Vector2.up
    private Vector2 mYAxis = new Vector2(0, 1.0f);

    // Maximum angle from an axis for the movement to be considered a swipe
    private float angleRange = 45.0f;
    public delegate void Swipe(string swipeDirection,
        Vector3 swipeRotation, Vector3 playerRotateDirection);
    /// <summary>
    /// Static, so handlers are shared and every instance invokes them.
    /// </summary>
    public static event Swipe OnSwipe;

    void Update()
    {
        // Check for Mouse Down, if the delegate is there
        if ((OnSwipe != null) && Input.GetMouseButtonDown(0))
        {
            // Screen pixels, so the pixel thresholds cover different physical distances on
            // different screens.
            startPos = Input.mousePosition;
            startTime = Time.time;
        }

        // Check for Mouse Up, if the delegate is there
        else if ((OnSwipe != null) && Input.GetMouseButtonUp(0))
        {
            endPos = Input.mousePosition;
            float swipeTime = Time.time - startTime;
            Vector2 swipeVector = endPos - startPos;

            // 200 px in 0.25 s gives 800 px/s, above the 500 minimum. Press and release in one
            // frame makes swipeTime 0.
            float velocity = swipeVector.magnitude / swipeTime;
            CheckForSwipe(velocity, swipeVector);
        }
    }

    void CheckForSwipe(float velocity, Vector2 swipeVector)
    {
        if (velocity > minVelocity &&
            swipeVector.magnitude > minSwipeDistance)
        {
            swipeVector.Normalize();
            // The dot of unit vectors is a cosine, so acos gives the angle from +x, 0 to 180
            // degrees.
            float angleOfSwipe = Vector2.Dot(swipeVector, mXAxis);
            angleOfSwipe = Mathf.Acos(angleOfSwipe) * Mathf.Rad2Deg;
            // Within 45 degrees of +x is right and within 45 of -x is left; anything else is
            // tested against the y axis.
            if (angleOfSwipe < angleRange)
            {
                OnSwipe("right", new Vector3(0, 0, -90f), new Vector3(0, 0, -90f));
            }
            else if ((180.0f - angleOfSwipe) < angleRange)
            {
                OnSwipe("left",
                    new Vector3(0, 0, 90), new Vector3(0, 0, 90));
            }
            else
            {
                angleOfSwipe = Vector2.Dot(swipeVector, mYAxis);
                angleOfSwipe = Mathf.Acos(angleOfSwipe) * Mathf.Rad2Deg;
                // An exact 45-degree diagonal passes none of the checks and raises no event.
                if (angleOfSwipe < angleRange)
                {
                    OnSwipe("up",
                        new Vector3(90, 0, 0), new Vector3(0, 0, 0));
                }
                else if ((180.0f - angleOfSwipe) < angleRange)
                {
                    OnSwipe("down",
                        new Vector3(-90f, 0, 0), new Vector3(0, 0, 180));
                }
            }
        }
    }
}
