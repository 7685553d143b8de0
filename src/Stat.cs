using System.Globalization;
using UnityEngine;

/// <summary>
/// Lifetime statistics kept in PlayerPrefs, shown by StatPage. The best score is kept under
/// CONSTANT.KEY_HS.
/// </summary>
public class Stat
{
    const string GAMES_PLAYED = "TotalGamePlayed";
    const string TOTAL_SCORE = "TotalScore";
    const string TIME_SPENT = "TimeSpent";

    /// <summary>
    /// Records one finished game of the given score and seconds of play, and returns the best score.
    /// </summary>
    public static int Record(int score, float seconds)
    {
        PlayerPrefs.SetInt(GAMES_PLAYED, PlayerPrefs.GetInt(GAMES_PLAYED) + 1);
        PlayerPrefs.SetInt(TOTAL_SCORE, PlayerPrefs.GetInt(TOTAL_SCORE) + score);
        PlayerPrefs.SetFloat(TIME_SPENT, PlayerPrefs.GetFloat(TIME_SPENT) + seconds);
        if (score > PlayerPrefs.GetInt(CONSTANT.KEY_HS))
        {
            PlayerPrefs.SetInt(CONSTANT.KEY_HS, score);
        }
        return PlayerPrefs.GetInt(CONSTANT.KEY_HS);
    }

    public static string GetBestScore()
    {
        return PlayerPrefs.GetInt(CONSTANT.KEY_HS).ToString();
    }

    public static string GetTotalGamePlayed()
    {
        return PlayerPrefs.GetInt(GAMES_PLAYED).ToString();
    }

    public static string GetTotalScore()
    {
        return PlayerPrefs.GetInt(TOTAL_SCORE).ToString();
    }

    /// <summary>
    /// Score per game with one decimal, e.g. 7 over 2 games gives "3.5"; "0.0" before any game.
    /// </summary>
    public static string GetAVG()
    {
        int games = PlayerPrefs.GetInt(GAMES_PLAYED);
        float avg = games == 0 ? 0 : PlayerPrefs.GetInt(TOTAL_SCORE) / (float)games;
        return avg.ToString("0.0", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Hours, minutes and seconds, e.g. 3725 seconds gives "1:02:05".
    /// </summary>
    public static string GetTimeSpent()
    {
        int seconds = (int)PlayerPrefs.GetFloat(TIME_SPENT);
        return string.Format("{0}:{1:00}:{2:00}", seconds / 3600, seconds / 60 % 60, seconds % 60);
    }
}
