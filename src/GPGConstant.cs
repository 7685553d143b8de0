/// <summary>
/// Holds string identifiers for six score achievements and one best-scores leaderboard as
/// compile-time constants for cloud service calls.
/// </summary>
public static class GPGConstant
{
    public const string achievement_score_10 = "YOUR_ACHIEVEMENT_SCORE_10_ID";
    public const string achievement_score_25 = "YOUR_ACHIEVEMENT_SCORE_25_ID";
    public const string achievement_score_50 = "YOUR_ACHIEVEMENT_SCORE_50_ID";
    public const string achievement_score_100 = "YOUR_ACHIEVEMENT_SCORE_100_ID";
    public const string achievement_score_200 = "YOUR_ACHIEVEMENT_SCORE_200_ID";
    public const string achievement_score_500 = "YOUR_ACHIEVEMENT_SCORE_500_ID";
    public const string leaderboard_best_scores = "YOUR_LEADERBOARD_BEST_SCORES_ID";
}
