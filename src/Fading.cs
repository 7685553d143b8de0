using UnityEngine;

public class Fading : MonoBehaviour
{


    public Texture2D fadeOutTexture;//the texture that will overlay the screen. this can be texture black image
    public float fadeSpeed = 0.8f;//fading speed

    private int drawDepth = -1000;//the textures render order in the hierarchy
    private float alpha = 1.0f;// texture's alpha value between
    private int fadeDir = -1;//the direction to fade | in=-1 or out = 1


    /// <summary>
    /// Alpha starts at 1 with fadeDir -1, so each scene starts covered and fades the texture away.
    /// </summary>
    private void OnGUI()
    {
        //fade out/in the alpha value using direction, a speed and time.deltatime to convert the operation to seconds
        alpha += fadeDir * fadeSpeed * Time.deltaTime;
        //force 0 to 1 range
        alpha = Mathf.Clamp01(alpha);

        //seting color of GUI, with current alpha
        GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);//seting alpha
        GUI.depth = drawDepth;//make black texture render on top (drawn last)
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTexture);//Draw black texture
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTexture);//Draw black texture
    }

    public float BeginFade(int direction)
    {
        // Direction 1 raises alpha toward opaque and -1 lowers it; OnGUI clamps alpha to 0-1 every
        // frame.
        fadeDir = direction;
        // A full fade takes 1 / fadeSpeed seconds, e.g. 1 / 0.8 = 1.25 s.
        return (1 / fadeSpeed);//return the fade's duration so it's easy to time the LoadScene()
    }

    /// <summary>
    /// OnLevelWasLoaded is called when a level is loaded.
    /// </summary>
    void OnLevelWasLoaded()
    {
        BeginFade(-1); // fade out
    }
}
