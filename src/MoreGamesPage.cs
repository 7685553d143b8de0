using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lists the studio's other games from the cached list in Resources: one cell per game under the
/// snapping scroll view, which then sets up its pagination.
/// </summary>
public class MoreGamesPage : MonoBehaviour
{
    public ScrollRectSnap scrollRectSnap;
    public GameObject gamesCell;

    [Serializable]
    public class GameEntry
    {
        public string name, image, url;
    }

    [Serializable]
    public class GameList
    {
        public GameEntry[] games;
    }

    void Start()
    {
        AnalyticsService.Report(AnalyticsService.MORE_GAME_SCENE);

        GameList list = JsonUtility.FromJson<GameList>(((TextAsset)Resources.Load(APIUrl.MORE_GAMES_RESOURCE_URL)).text);
        foreach (GameEntry game in list.games)
        {
            GameObject cell = Instantiate(gamesCell);
            cell.name = game.name;
            cell.transform.parent = scrollRectSnap.parent.transform;
            cell.transform.localPosition = Vector3.zero;
            cell.transform.localScale = PV.VECTOR_1;
            cell.GetComponent<GamesCell>().url = game.url;
            cell.GetComponent<Image>().sprite = (Sprite)Resources.Load(APIUrl.MORE_GAMES_IMAGE_RESOURCE_URL + game.image);
            cell.transform.Find("Name").GetComponent<Text>().text = game.name;
        }

        scrollRectSnap.Init();
    }
}
