/*
 * Holds the screen names logged to Google Analytics and a static helper that sends one, so the
 * game reports each screen through a single call.
 */
using UnityEngine;

public class AnalyticsService : MonoBehaviour
{
    /// <summary>
    /// Scene-name constants meant as arguments to Report, each prefixed with the game name.
    /// </summary>
    public const string GAME_NAME = "Circlify";
    public const string MORE_GAME_SCENE = "Circlify - More Games";
    public const string MENU_SCENE = "Circlify - Menu";
    public const string GAME_OVER_SCENE = "Circlify - Game Over";
    public const string GAME_PLAY_SCENE = "Circlify - Game Play";
    public const string PAUSE_SCENE = "Circlify - Pause";
    public const string LANGUAGE_SCENE = "Circlify - Language";
    public const string STAT_SCENE = "Circlify - Stat";
    public const string REVIVIAL_SCENE = "Circlify - Revival Game Play";

    public static void Report(string sceneName)
    {
        // Skips logging when the instance check fails, so Report can be called safely before a
        // tracker exists.
        if (GoogleAnalyticsV3.instance)
        {
            GoogleAnalyticsV3.instance.LogScreen(sceneName);
        }
    }
}
