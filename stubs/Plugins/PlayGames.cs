// Stand-in for the Google Play Games plug-in (GooglePlayGames): sign-in always succeeds; reported scores
// and achievements are kept in memory, and its leaderboard and achievement screens print what they hold.
using System;
using System.Collections.Generic;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        static PlayGamesPlatform instance = new PlayGamesPlatform();
        bool authenticated;
        readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();
        readonly List<string> unlocked = new List<string>();

        public static PlayGamesPlatform Instance => instance;
        public bool IsAuthenticated() => authenticated;

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Console.WriteLine("[Play Games] signed in");
            callback(true);
        }

        public void SignOut()
        {
            authenticated = false;
            Console.WriteLine("[Play Games] signed out");
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (authenticated && (!bestScores.TryGetValue(board, out var best) || score > best)) bestScores[board] = score;
            callback(authenticated);
        }

        public void ReportProgress(string achievementId, double progress, Action<bool> callback)
        {
            if (authenticated && progress >= 100 && !unlocked.Contains(achievementId)) unlocked.Add(achievementId);
            callback(authenticated);
        }

        public void ShowLeaderboardUI(string board) =>
            Console.WriteLine($"[Play Games] leaderboard {board}: your best {bestScores.GetValueOrDefault(board)}");

        public void ShowAchievementsUI() =>
            Console.WriteLine("[Play Games] achievements unlocked: " + (unlocked.Count == 0 ? "none" : string.Join(", ", unlocked)));
    }
}
