/*
 * Handles the UI button callbacks using a two-step press. ButtonPressedEntered tints a pressed
 * image and records its game object in lastObject. ButtonPressedExited restores the color and
 * plays the click sound. Most action handlers act only when the static isClickable flag is true
 * and their image is the recorded lastObject; they then clear lastObject so a new press can be
 * recorded. isClickable is shared with ContextMenu, which turns it off during menu animations and
 * back on when they finish.
 */
using FrispGames.Social;
using Notification;
using UnityEngine;
using UnityEngine.UI;

/**
 * All of the UI behavior is stored here.
 */
public class Buttons : MonoBehaviour
{
    /*
    Achievement Start
    */
    public static bool isClickable = true;

    /// <summary>
    /// Clears lastObject before showing achievements so the next press can be recorded.
    /// </summary>
    public void Achievement(Image i)
    {
        if (isClickable && i.gameObject == lastObject)
        {
            lastObject = null;
            CloudService.ShowAchievement();
        }
    }
    /// <summary>
    /// Tint applied while an image is pressed; lastColor keeps the image's own color so it can be
    /// put back.
    /// </summary>
    public Color selectedColor;
    Color lastColor;
    /// <summary>
    /// The game object of the image being pressed, or null when no press is recorded.
    /// </summary>
    public GameObject lastObject;
    /// <summary>
    /// Records a press only when none is recorded, so entering a second image while one is still
    /// recorded neither tints it nor changes lastObject.
    /// </summary>
    public void ButtonPressedEntered(Image i)
    {
        if (isClickable)
        {
            if(lastObject == null)
            {
                lastColor = i.color;
                i.color = selectedColor;
                lastObject = i.gameObject;
            }
        }
    }

    /// <summary>
    /// Leaves lastObject set, so a gated handler can still match this image afterwards; the
    /// handlers are what clear it.
    /// </summary>
    public void ButtonPressedExited(Image i)
    {
        if (i.gameObject == lastObject)
        {
            SoundManager.Instance.PlaySound(SoundManager.Instance.buttonClickSound);
            i.color = lastColor;
        }
    }

    public void Back(Image i)
    {
        if (isClickable && i.gameObject == lastObject)
        {
            Navigation.Instance.Back();
            lastObject = null;
        }
    }

    /// <summary>
    /// Overload with no isClickable or lastObject check; it always navigates back.
    /// </summary>
    public void Back()
    {
        Navigation.Instance.Back();
    }

    public void FX(Image i)
    {
        if (isClickable && i.gameObject == lastObject)
        {
            i.color = lastColor;

            if (isClickable)
            {
                lastObject = null;
                // Blocks other gated handlers until ToggleFX reports back; the callback re-enables
                // clicks before acting on the new state.
                isClickable = false;

                SoundManager.Instance.ToggleFX((bool isFx) =>
                {
                    isClickable = true;
                    // When FX is now on, it plays the click and starts the home sound; when off,
                    // it stops that sound.
                    if (isFx)
                    {
                        SoundManager.Instance.PlaySound(SoundManager.Instance.buttonClickSound);
                        SoundManager.Instance.PlayFX(SoundManager.Instance.homeSound);
                    }
                    else
                    {
                        SoundManager.Instance.StopFX(SoundManager.Instance.homeSound);
                    }
                });
            }
        }
    }

    /// <summary>
    /// No isClickable check.
    /// </summary>
    public void GetFreeBonus()
    {
        IncentiveService.Instance.DoCelebration();
    }

    public void Help(Image i)
    {
        if (isClickable && i.gameObject == lastObject)
        {
            lastObject = null;
            // The tutorial is flagged and shown first. From the menu the game starts; from game
            // over it replays with clicks blocked. If neither parent is active, only the tutorial
            // is shown.
            GlobalData.isInTutorial = true;
            Manage.Instance.tutorial.SetActive(true);
            if (ContextMenu.Instance.menuParent.activeSelf)
            {
                Manage.Instance.PlayGame();
            }else if (ContextMenu.Instance.gameOverParent.activeSelf)
            {
                isClickable = false;
                Manage.Instance.Replay();
            }
        }
    }

    /// <summary>
    /// Gated only by isClickable. Clicks stay blocked after this call, and HideUI runs as a
    /// coroutine owned by this component, so it stops if this object is deactivated.
    /// </summary>
    public void HideTutorial()
    {
        if (isClickable)
        {
            isClickable = false;
            SoundManager.Instance.PlaySound(SoundManager.Instance.buttonClickSound);
            StartCoroutine(Manage.Instance.tutorial.GetComponent<Tutorial>().HideUI());
        }
    }

    public void InviteOnFacebook()
    {
        // The popup closes right after the invite starts, without waiting for the result. The
        // incentive is set and celebrated only when the callback reports success.
        CloudService.InviteOnFacebook ((bool success) => {
                    if (success)
                    {
                        //Directly celebrating incentive
                        IncentiveService.Instance.CURRENT_OFFER = IncentiveService.OFFERS.FACEBOOK_INVITE;
                        IncentiveService.Instance.DoCelebration ();
                    }
                });
        Notification.Notify.ClosePopUp ();
    }

    public void Like()
    {
        if (isClickable)
        {
            // The celebration runs every time isClickable is true; nothing here checks that the
            // page was liked.
            IncentiveService.Instance.CURRENT_OFFER = IncentiveService.OFFERS.FACEBOOK_LIKE;
            IncentiveService.Instance.DoCelebration ();
            Application.OpenURL("https://www.facebook.com/circlify/");
            Notification.Notify.ClosePopUp();
        }
    }

    public void Leaderboard(Image i)
    {
        if (isClickable && i.gameObject == lastObject)
        {
            lastObject = null;

            CloudService.ShowLeaderBoard();
        }
    }

    public void LogOutCloudService()
    {
    }

    public void Language(Image i)
    {
        if (isClickable && i.gameObject == lastObject)
        {
            lastObject = null;
            Navigation.Instance.LoadLevel(CONSTANT.SCENE_LANGUAGE);
        }
    }

    public void LogOut(Image i)
    {
        if (isClickable && i.gameObject == lastObject)
        {
            lastObject = null;
            // Goes back in the context menu first, then logs out of the cloud service.
            ContextMenu.Instance.Back();
            CloudService.LogOut();
        }
    }

    public void MoreGames(Image i)
    {
        if (isClickable && i.gameObject == lastObject)
        {
            lastObject = null;

            Navigation.Instance.LoadLevel(CONSTANT.SCENE_MORE_GAMES);
        }
    }

    public void OpenFacebookPopUp(Image i)
    {
        if (isClickable && i.gameObject == lastObject)
        {
            lastObject = null;

            Notify.OpenPopUp("FACEBOOK", string.Empty, TYPE.FACEBOOK);
        }
    }

    public void Play(Image i)
    {
        if (isClickable && i.gameObject == lastObject)
        {
            lastObject = null;

            Manage.Instance.PlayGame();
        }
    }

    public void PlayLevel(GameObject g)
    {
        if (isClickable)
        {
            // Only the name "Level1" selects level 1; any other object name selects level 2.
            if (g.name == "Level1")
            {
                Manage.Instance.PlayLevel(1);
            }
            else
            {
                Manage.Instance.PlayLevel(2);
            }
        }
    }

    public void Purchase()
    {
        Navigation.Instance.LoadLevel(CONSTANT.SCENE_PURCHASE);
    }

    public void Replay(Image i)
    {
        if (isClickable && i.gameObject == lastObject)
        {
            // Blocks clicks before the replay starts.
            isClickable = false;
            lastObject = null;

            Manage.Instance.Replay();
        }
    }

    public void RemoveAd(Image i)
    {
        if (isClickable && i.gameObject == lastObject)
        {
            lastObject = null;

            Manage.Instance.RemoveAd();
        }
    }

    public void Rate(Image i)
    {
        if (isClickable && i.gameObject == lastObject)
        {
            lastObject = null;

            // Stores reviewKey = 1 in PlayerPrefs before the store page opens.
            PlayerPrefs.SetInt("reviewKey", 1);

            Application.OpenURL("https://play.google.com/store/apps/details?id=com.thecyravan.circlify");
        }
    }

    public void Restore(Image i)
    {
        if (isClickable && i.gameObject == lastObject)
        {
            lastObject = null;

            IStore.Restore();
        }
    }

    public void SelectCharacter(PlayerInfo info)
    {
        PurchaseManager.Insatnce.Select(info);
    }

    public void Stats(Image i)
    {
        if (isClickable && i.gameObject == lastObject)
        {
            lastObject = null;
            Navigation.Instance.LoadLevel(CONSTANT.SCENE_STAT);
        }
    }

    public void Share(Image i)
    {
        if (isClickable && i.gameObject == lastObject)
        {
            lastObject = null;

            // The share title and message are localized text looked up by the names of the
            // Messages members.
            StartCoroutine(ScreenshotSharer.Instance().PostScreenshot(Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.shared_title)), Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.download_this_amazing_game))));
        }
    }

    public void ShareOnFacebook()
    {
        CloudService.ShareOnFacebook ((bool success) => {
                    if (success)
                    {
                        //Directly celebrating incentive
                        IncentiveService.Instance.CURRENT_OFFER = IncentiveService.OFFERS.FACEBOOK_SHARE;
                        IncentiveService.Instance.DoCelebration ();
                    }
                });

        Notification.Notify.ClosePopUp();
    }

    /// <summary>
    /// Overload gated only by isClickable, with no lastObject check.
    /// </summary>
    public void Share()
    {
        if (isClickable)
        {
            StartCoroutine(ScreenshotSharer.Instance().PostScreenshot(Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.shared_title)), Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.download_this_amazing_game))));
        }
    }

    public void ShowCloudService(Image i)
    {
        if (isClickable && i.gameObject == lastObject)
        {
            lastObject = null;
            // ContextMenu.ShowAndHide sets isClickable back to true once the cloud-service group
            // has finished showing.
            isClickable = false;

            ContextMenu.Instance.ShowCloudServiceUI();
        }
    }

    public void Settings(Image i)
    {
        if (isClickable && i.gameObject == lastObject)
        {
            lastObject = null;
            // Clicks are re-enabled by ContextMenu.ShowAndHide when the settings group has
            // finished showing.
            isClickable = false;

            ContextMenu.Instance.ShowSettingsUI();
        }
    }

    public void Sound(Image i)
    {
        // Only restores the color saved by ButtonPressedEntered.
        i.color = lastColor;
    }

    public void UnlockCharacter()
    {
        IncentiveService.Instance.UnlockCharacter();
    }

    public void WatchAd()
    {
        // Requests a video ad tagged as an incentive bonus.
        AdScheme.Instance.ShowVideoAd(VideoType.INCENTIVE_BONUS);
    }
}
