using Notification;
using UnityEngine;

/// <summary>
/// Asks for a store review every few finished games, until the player has rated (Buttons.Rate sets
/// "reviewKey").
/// </summary>
public class RateApp
{
    const int GAMES_BETWEEN_ASKS = 4;
    static int gamesSinceAsk = 0;

    /// <summary>
    /// True when it opens the rate pop-up now.
    /// </summary>
    public static bool CheckForReviewApp()
    {
        if (PlayerPrefs.GetInt("reviewKey") == 1 || ++gamesSinceAsk < GAMES_BETWEEN_ASKS)
        {
            return false;
        }
        gamesSinceAsk = 0;
        Notify.OpenPopUp(Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.rate)), Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.if_you_like_this_game)), TYPE.RATE);
        return true;
    }
}
