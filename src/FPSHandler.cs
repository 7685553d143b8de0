/*
 * On awake, sets the application's target frame rate to fps, 60 by default.
 */
using UnityEngine;

public class FPSHandler : MonoBehaviour
{
 
    float deltaTime = 0.0f;
    public int fps = 60;
    public static float currentFps = 0;

    void Awake()
    {
        Application.targetFrameRate = fps;
    }
}
