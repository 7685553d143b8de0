/*
 * Holds string constants for a more-games feature: two Resources paths for cached JSON and images,
 * and two web URLs.
 */
using UnityEngine;

public class APIUrl{

    public const string MORE_GAMES_RESOURCE_URL = "MoreGames/CachedJSON/games";
    public const string MORE_GAMES_IMAGE_RESOURCE_URL = "MoreGames/CachedImage/";
    public const string MORE_GAMES_IMAGE_URL = "https://www.games-studio.example/common/images/";
    public const string MORE_GAMES_URL = "https://www.games-studio.example/common/more.php";
}
