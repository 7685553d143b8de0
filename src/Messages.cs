/*
 * Holds the game's default English texts as public static string fields. IStoreEvents passes
 * lambdas on these fields to Localize.GetMemberName and passes the result to
 * Localize.GetTextValue. LanguagePage looks up "language", the name of one field here. The fields
 * are neither const nor readonly, so any code can reassign them at runtime.
 */
using UnityEngine;

public class Messages
{
	public static string avg = "AVERAGE";
	public static string best_score = "Best Score";
	public static string best = "BEST";
	public static string cancel = "CANCEL";
	/// <summary>
	/// Used by IStoreEvents as the title of both the remove-ad and the restore success popups.
	/// </summary>
	public static string congratulation = "CONGRATULATION!";
	public static string download_this_amazing_game = "#Circlify is so much FUN!!!Download this amazing game! https://game-download.example/get";
	public static string game_over = "GAME OVER";
	public static string game_played = "GAME PLAYED";
	public static string if_you_like_this_game = "If you like the game, would you please leave a review?";
	public static string language = "LANGUAGE";
	public static string more_games = "MORE GAMES";
	public static string no = "NO";
	/// <summary>
	/// Title of every error popup that IStoreEvents opens.
	/// </summary>
	public static string oops = "OOPS!";
	public static string ok = "OK";
	public static string paused = "PAUSED";
	public static string purchase = "PURCHASE";
	public static string rate = "RATE";
	public static string resume = "RESUME";
	public static string resume_game = "RESUME GAME?";
	public static string removed_all_ad = "Removed all ADS!!";
	public static string restored_all_items = "Restored all items!";
	public static string shared_title = "#circlify";
	public static string successfully_purchased = "Successfully Purchased";
	public static string score = "Score";
	public static string stats = "STATS";
	public static string settings = "SETTINGS";
	public static string total_score = "TOTAL SCORE";
	public static string time_spent = "TIME SPENT";
	public static string tutorial = "TUTORIAL";
    public static string there_was_a_problem_connection_to_the_network = "There was a problem connecting to the network! Try again.";
    /// <summary>
    /// IStoreEvents shows this text both for a cancelled purchase and for an unexpected store
    /// error.
    /// </summary>
    public static string there_was_a_problem_during_purchase = "There was a problem during purchase! Please try again.";
    /// <summary>
    /// Shown by IStoreEvents when a restore finishes without success.
    /// </summary>
    public static string there_was_a_problem_during_restore_purchase = "There was a problem during restore purchase! Please try again.";
    public static string video_stopped_by_user = "Video cancelled - No bonus life acquired";
    public static string video_stopped_by_user_in_incentive_bonus = "Video cancelled - No stars acquired!";
	public static string yes = "YES";

}
