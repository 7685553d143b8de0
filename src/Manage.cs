using System.Collections.Generic;
using Notification;
using UnityEngine;

/// <summary>
/// The GamePlay scene's controller: starts, pauses, ends, revives and replays a round. Rings come
/// from Difficulty and the pools; Circle, CircleCell and CellCollider play the round itself.
/// </summary>
public class Manage : MonoBehaviour
{
    public static Manage Instance;

    public Camera coreCamera;
    public GameObject tutorial, shadowRay, parentCircles, parentCircleCell;
    public ParticleSystem starParticle;
    public SpriteRenderer rayCollisionSprite, parentCircleCellSprite, mainCenterSprite;
    public Sprite level1CellSprite, level2CellSprite;

    public GameObject circlePrefab, octagonPrefab, circleCellPrefab;
    public List<GameObject> circles = new List<GameObject>();
    public List<GameObject> octagons = new List<GameObject>();
    public List<GameObject> circleCells = new List<GameObject>();

    /// <summary>
    /// The rings in play, front (innermost) first.
    /// </summary>
    public List<GameObject> activeCircles = new List<GameObject>();
    public GameObject activeCircle, lastActiveCircle;
    public Circle firstCircle, lastCircle;
    public CircleCell circleCell;

    bool isRevived;
    float playTime;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    void Start()
    {
        GlobalData.isInGameOver = false;
        coreCamera.backgroundColor = ColorBank.currentColors[0];
        AnalyticsService.Report(AnalyticsService.MENU_SCENE);
    }

    void Update()
    {
        if (!GlobalData.isInGamePlay)
            return;

        playTime += Time.deltaTime;

        // The ray turns with the shooter and reaches as far as a shot, so rayCollisionSprite lies
        // where the next shot lands.
        shadowRay.transform.rotation = circleCell.transform.rotation;
        shadowRay.transform.localScale = Vector3.Scale(circleCell.transform.localScale, CircleCell.fireDist);
    }

    /// <summary>
    /// The round starts once the menu has hidden.
    /// </summary>
    public void PlayGame()
    {
        ContextMenu.Instance.HideMenu((bool isInGamePlay) => {
            GlobalData.isInGamePlay = isInGamePlay;
            GlobalData.allowToClick = true;
            StartRound();
            CircleCell.Active();
        });
    }

    /// <summary>
    /// HideGameOverUI brings back the shot cell and play once the game-over screen has gone.
    /// </summary>
    public void Replay()
    {
        StartRound();
        ContextMenu.Instance.HideGameOverUI();
    }

    void StartRound()
    {
        ScoreManager.score = 0;
        ScoreManager.Instance.ShowScore();
        Difficulty.Reset();
        SetUpCircles();
        isRevived = false;
        playTime = 0;
        GlobalData.isInGameOver = false;
        GlobalData.willCollapse = false;
        Tutorial.CheckToShowTutorialForFirstTime();
        ColorBank.Instance.SetColor();
        StartCoroutine(ColorBank.ChangeColor());
        AnalyticsService.Report(AnalyticsService.GAME_PLAY_SCENE);
    }

    /// <summary>
    /// A fresh first ring; Difficulty.Update adds the rest until they fill the screen.
    /// </summary>
    void SetUpCircles()
    {
        DeactiveAll();
        Difficulty.SetUpCircles();
        RegenSize();
    }

    /// <summary>
    /// Ends play once. A round not yet revived is offered a revival while a video is ready.
    /// </summary>
    public void GameOver()
    {
        if (!GlobalData.isInGamePlay)
            return;

        GlobalData.isInGamePlay = false;
        GlobalData.isInGameOver = true;
        GlobalData.willCollapse = false;

        if (!isRevived && AdScheme.Instance.IsVideoAvailable())
        {
            ContextMenu.Instance.ShowReviveOption();
        }
        else
        {
            EndGame();
        }
    }

    /// <summary>
    /// The round is over for good: recorded, reported and the game-over screen shown.
    /// </summary>
    public void EndGame()
    {
        ScoreManager.Instance.ShowGameOverScore(Stat.Record(ScoreManager.score, playTime));
        CloudService.ReportScore(ScoreManager.score);
        ContextMenu.Instance.ShowGameOverUI();
        AnalyticsService.Report(AnalyticsService.GAME_OVER_SCENE);
    }

    /// <summary>
    /// After a revival video: play goes on with the same score and difficulty, on fresh rings.
    /// </summary>
    public void Revive()
    {
        isRevived = true;
        Difficulty.LAST_CELL_SIZE = Difficulty.DEFAULT_CELL_SIZE;
        SetUpCircles();
        CircleCell.Active();
        GlobalData.isInGameOver = false;
        GlobalData.isInGamePlay = true;
        GlobalData.allowToClick = true;
        Notify.ClosePopUp();
        AnalyticsService.Report(AnalyticsService.REVIVIAL_SCENE);
    }

    /// <summary>
    /// Returns every ring and the shot cell to their pools.
    /// </summary>
    public void DeactiveAll()
    {
        foreach (List<GameObject> pool in new List<GameObject>[] { circles, octagons, circleCells })
        {
            foreach (GameObject o in pool)
            {
                o.SetActive(false);
            }
        }
        activeCircles.Clear();
    }

    /// <summary>
    /// A shot reaches as far as the front ring's scale. Read from activeCircles, as Circle.Deactive
    /// calls this before firstCircle moves on.
    /// </summary>
    public void RegenSize()
    {
        CircleCell.fireDist = activeCircles[0].GetComponent<Circle>().child.transform.localScale;
    }

    public void PlayLevel(int level)
    {
        GlobalData.currentLevel = level;
        ContextMenu.Instance.SetLevelStatus();
    }

    public void RemoveAd()
    {
        IStore.Buy(IStoreIDS.REMOVE_AD);
    }

    /// <summary>
    /// Time stops under a PAUSED pop-up; closing it calls Resume.
    /// </summary>
    public void DoPause()
    {
        GlobalData.isInPause = true;
        Time.timeScale = 0;
        Notify.OpenPopUp(Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.paused)), string.Empty, TYPE.PAUSE);
        AnalyticsService.Report(AnalyticsService.PAUSE_SCENE);
    }

    public void Resume()
    {
        GlobalData.isInPause = false;
        Time.timeScale = 1;
    }
}
