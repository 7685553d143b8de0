/*
 * Sends scores to a Google Play Games leaderboard, unlocks score achievements, opens the Play
 * Games screens, and shares or invites through Facebook. The achievement and leaderboard screens
 * go through SignIn, which signs in first when needed. A successful sign-in also reports the saved
 * best score before the screen opens. Each Facebook call turns its result into one bool for the
 * caller's callback.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;
using GooglePlayGames;
using UnityEngine;

/// <summary>
/// Google Play Games leaderboard and achievements, and Facebook sharing and invites.
/// </summary>
public class CloudService
{
    /// <summary>
    /// Score that unlocks each score achievement.
    /// </summary>
    static readonly Dictionary<int, string> SCORE_ACHIEVEMENTS = new Dictionary<int, string>()
    {
        {10, GPGConstant.achievement_score_10},
        {25, GPGConstant.achievement_score_25},
        {50, GPGConstant.achievement_score_50},
        {100, GPGConstant.achievement_score_100},
        {200, GPGConstant.achievement_score_200},
        {500, GPGConstant.achievement_score_500},
    };

    public static void ShowAchievement()
    {
        SignIn(() => PlayGamesPlatform.Instance.ShowAchievementsUI());
    }

    public static void ShowLeaderBoard()
    {
        SignIn(() => PlayGamesPlatform.Instance.ShowLeaderboardUI(GPGConstant.leaderboard_best_scores));
    }

    public static void LogOut()
    {
        PlayGamesPlatform.Instance.SignOut();
    }

    /// <summary>
    /// A finished game's score, or the saved best one at sign-in, when signed in: to the leaderboard,
    /// and every score achievement it reaches.
    /// </summary>
    public static void ReportScore(int score)
    {
        if (!PlayGamesPlatform.Instance.IsAuthenticated())
            return;
        PlayGamesPlatform.Instance.ReportScore(score, GPGConstant.leaderboard_best_scores, (bool success) => { });
        foreach (var achievement in SCORE_ACHIEVEMENTS)
        {
            // Every threshold at or below the score is reported complete, so a score of 60 reports
            // the 10, 25 and 50 achievements; lower ones are sent again on each later game.
            if (score >= achievement.Key)
                PlayGamesPlatform.Instance.ReportProgress(achievement.Value, 100.0, (bool success) => { });
        }
    }

    public static void ShareOnFacebook(Action<bool> done)
    {
        FB.ShareLink(new Uri(CONSTANT.FB_SHARE_LINK), Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.shared_title)), Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.download_this_amazing_game)), new Uri(CONSTANT.FB_IMAGE), (IShareResult result) => done(IsDone(result)));
    }

    public static void InviteOnFacebook(Action<bool> done)
    {
        FB.Mobile.AppInvite(new Uri(CONSTANT.FB_INVITE_LINK), new Uri(CONSTANT.FB_IMAGE), (IAppInviteResult result) => done(IsDone(result)));
    }

    static bool IsDone(IResult result)
    {
        // True only when the player did not cancel and no error came back.
        return !result.Cancelled && string.IsNullOrEmpty(result.Error);
    }

    static void SignIn(System.Action then)
    {
        if (PlayGamesPlatform.Instance.IsAuthenticated())
        {
            then();
        }
        else
        {
            PlayGamesPlatform.Instance.Authenticate((bool success) => {
                // A failed or cancelled sign-in drops the requested action, so no screen opens and
                // nothing is reported.
                if (!success)
                    return;
                // This sends the best score earned while signed out to the leaderboard.
                ReportScore(PlayerPrefs.GetInt(CONSTANT.KEY_HS));
                then();
            });
        }
    }
}
