using UnityEngine;

/// <summary>
/// Shared string constants for links, saved-value keys, scene names and tags. The scene and tag
/// values must match the names set up in the Unity project exactly.
/// </summary>
public class CONSTANT
{
	/// <summary>
	/// The fb like.
	/// </summary>
	public const string FB_LIKE = "https://social.example/circlify/";

	/// <summary>
	/// The fb share link.
	/// </summary>
	public const string FB_SHARE_LINK = "https://fb.me/YOUR_APP_LINK_ID";

	/// <summary>
	/// The fb invite link.
	/// </summary>
	public const string FB_INVITE_LINK = "https://fb.me/YOUR_APP_LINK_ID";

	/// <summary>
	/// The fb image.
	/// </summary>
	public const string FB_IMAGE = "https://images.example/circlify.png";

	/// <summary>
	/// The highscore
	/// </summary>
	public const string KEY_HS = "HighScore";

	/// <summary>
	/// firstAds
	/// </summary>
	// ReSharper disable once InconsistentNaming
	public const string KEY_FIRST_AD_SERVED = "FirstAdServed";

	/// <summary>
	/// The key is tutorial shown.
	/// </summary>
	public const string KEY_IS_TUTORIAL_SHOWN = "isTutorialShown";

	/// <summary>
	/// The leaderboard identifier.
	/// </summary>
	public const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";

	/// <summary>
	/// Store page opened for rating.
	/// </summary>
	public const string RATE_URL = "https://play.google.com/store/apps/details?id=com.example.circlify";

	/// <summary>
	/// The scene more games.
	/// </summary>
	public const string SCENE_MORE_GAMES = "MoreGames";

	/// <summary>
	/// The scene game play.
	/// </summary>
	public const string SCENE_GAME_PLAY = "GamePlay";

	/// <summary>
	/// The scene stat.
	/// </summary>
	public const string SCENE_STAT = "Stats";

	/// <summary>
	/// The scene language.
	/// </summary>
	public const string SCENE_LANGUAGE = "Language";

	/// <summary>
	/// The scene purchase.
	/// </summary>
	public const string SCENE_PURCHASE = "Purchase";

	/// <summary>
	/// The tag circle cell.
	/// </summary>
	public const string TAG_CIRCLE_CELL = "CircleCell";

	/// <summary>
	/// The tag menu ui.
	/// </summary>
	public const string TAG_MENU_UI = "UIMenu";

	/// <summary>
	/// The tag active cell collider.
	/// </summary>
	public const string TAG_ACTIVE_CELL_COLLIDER = "CellColliderActive";

	/// <summary>
	/// The tag inactive cell collider.
	/// </summary>
	public const string TAG_INACTIVE_CELL_COLLIDER = "CellColliderInactive";
}
