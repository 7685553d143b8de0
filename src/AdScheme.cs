using Notification;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Full-screen ads between games, and the rewarded videos behind the free-star offer and the revival
/// offer. Owning ".removead" ends the full-screen ads.
/// </summary>
public class AdScheme : MonoBehaviour
{
    public static AdScheme Instance;
    public string gameId = "YOUR_UNITY_ADS_GAME_ID";
    public FullScreenAdType fullScreenAdType = FullScreenAdType.INTERSTITIAL;
    /// <summary>
    /// Game overs from one full-screen ad to the next.
    /// </summary>
    public int gamesBetweenAds = 3;
    const string VIDEO = "video";
    const string REWARDED_VIDEO = "rewardedVideo";
    int gamesSinceAd = 0;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    public void Init()
    {
        Advertisement.Initialize(gameId);
    }

    /// <summary>
    /// Once ".removead" is owned, the menu shows an empty panel where the remove-ad button was.
    /// </summary>
    public static void CheckToRemoveAd()
    {
        if (IStore.IsPurchased(IStoreIDS.REMOVE_AD) && ContextMenu.Instance)
        {
            ContextMenu.Instance.removeAdButton.SetActive(false);
            ContextMenu.Instance.emptyPanelForAdRemove.SetActive(true);
        }
    }

    /// <summary>
    /// Never on the very first game over, then on every gamesBetweenAds-th one.
    /// </summary>
    public void ShowFullScreenAdIfAppropriate()
    {
        if (IStore.IsPurchased(IStoreIDS.REMOVE_AD) || fullScreenAdType == FullScreenAdType.NONE)
            return;
        if (PlayerPrefs.GetInt(CONSTANT.KEY_FIRST_AD_SERVED) == 0)
        {
            PlayerPrefs.SetInt(CONSTANT.KEY_FIRST_AD_SERVED, 1);
            return;
        }
        if (++gamesSinceAd < gamesBetweenAds)
            return;
        gamesSinceAd = 0;
        Advertisement.Show(fullScreenAdType == FullScreenAdType.REWARDED ? REWARDED_VIDEO : VIDEO);
    }

    public bool IsVideoAvailable()
    {
        return Advertisement.IsReady(REWARDED_VIDEO);
    }

    /// <summary>
    /// Watched to the end, INCENTIVE_BONUS pays the watch-ad offer and REVIVAL_OFFER revives the
    /// round. Stopped early, each says so; a stopped revival ends the game.
    /// </summary>
    public void ShowVideoAd(VideoType type)
    {
        Advertisement.Show(REWARDED_VIDEO, new ShowOptions { resultCallback = (ShowResult result) => OnVideoResult(type, result) });
    }

    void OnVideoResult(VideoType type, ShowResult result)
    {
        if (result == ShowResult.Finished && type == VideoType.INCENTIVE_BONUS)
        {
            IncentiveService.Instance.CURRENT_OFFER = IncentiveService.OFFERS.WATCH_AD;
            IncentiveService.Instance.DoCelebration();
        }
        else if (result == ShowResult.Finished)
        {
            Manage.Instance.Revive();
        }
        else if (type == VideoType.INCENTIVE_BONUS)
        {
            Notify.OpenPopUp(Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.oops)), Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.video_stopped_by_user_in_incentive_bonus)), TYPE.ERROR);
        }
        else
        {
            Notify.OpenPopUp(Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.oops)), Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.video_stopped_by_user)), TYPE.ERROR);
            Manage.Instance.EndGame();
        }
    }
}
