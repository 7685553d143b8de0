/*
 * Runs the menu and game-over animations as a singleton. Awake collects the tagged buttons under
 * the home, cloud-service and settings groups, and Start maps each group parent to its buttons.
 * Switching groups goes through ShowAndHide: it blocks Buttons.isClickable, swaps the main button,
 * and fades the old group out before fading the new one in. It then records the current and
 * previous parent so Back can reverse the switch. The game-over sequences are timed chains of
 * coroutines separated by PV waits, and Update hides the common button during gameplay.
 */
using Notification;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/**
 * This class handles all the UI animations except tutorial menu.
 */
public class ContextMenu : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake. Later instances leave it unchanged and skip collecting buttons, so
    /// their button arrays stay null.
    /// </summary>
    public static ContextMenu Instance;

    public GameObject commonButton, back, menuParent, gamePlayParent, gameOverParent, homeButtonsParent, cloudServiceParent,
                      settingsParent, removeAdButton, emptyPanelForAdRemove, logo, playButton, menuButtonParent,
                      gameOverLabel, gameOverScoreLabel, gameOverImagePanel, gameOverReplay;

    /// <summary>
    /// lastMainButton is the main button on screen and nextMainButton the one swapped in next;
    /// ShowAndHideMainButton exchanges them each time. currentCommonButtonParent and
    /// nextCommonButtonParent are set when ShowAndHide finishes, and Back relies on them.
    /// </summary>
    public GameObject lastMainButton, nextMainButton, currentCommonButtonParent, nextCommonButtonParent;

    public Image UISound, UIFX;
    public GameObject level1, level2;
    public Image level1Image, level2Image;
    public Color selectedColor, deselectedColor;

    GameObject[] homeButtons, cloudServiceButtons, settingsButtons;

    /// <summary>
    /// Lets Back find the buttons of any group from its parent. A parent that is not one of the
    /// three keys makes the lookup throw.
    /// </summary>
    Dictionary<GameObject, GameObject[]> buttonsMap;

    /// <summary>
    /// True from the start of ShowAndHide until the new group has shown; it stops Back from
    /// quitting in the middle of a transition.
    /// </summary>
    bool isChangingMenu = false;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            // Collected in Awake so the arrays already exist when Start builds buttonsMap.
            homeButtons = GameBehaviour.FindGameObjectsWithTagInChild(menuButtonParent, CONSTANT.TAG_MENU_UI);
            cloudServiceButtons = GameBehaviour.FindGameObjectsWithTagInChild(cloudServiceParent, CONSTANT.TAG_MENU_UI);
            settingsButtons = GameBehaviour.FindGameObjectsWithTagInChild(settingsParent, CONSTANT.TAG_MENU_UI);
        }
    }

    void Start()
    {
        // The flag is static and keeps its value across scene loads, so it is reset here in case
        // it was left false.
        Buttons.isClickable = true;
        AdScheme.CheckToRemoveAd();
        SetLevelStatus();
        SoundManager.Instance.CheckSound();

        buttonsMap = new Dictionary<GameObject, GameObject[]>() {
            { homeButtonsParent, homeButtons },
            { cloudServiceParent, cloudServiceButtons },
            { settingsParent, settingsButtons }
        };
    }

    public void Back()
    {
        // On the home group, Back quits the app unless a transition is running. Otherwise it
        // reverses the last switch. For example, after ShowSettingsUI the current group is
        // settings and the next is home; Back shows home and hides settings, and the two are then
        // recorded the other way round.
        if (currentCommonButtonParent == homeButtonsParent)
        {
            if (!isChangingMenu)
                Application.Quit();
        }
        else
        {
            StartCoroutine(ShowAndHide(nextCommonButtonParent, buttonsMap[nextCommonButtonParent], currentCommonButtonParent, buttonsMap[currentCommonButtonParent]));
        }
    }

    public void SetLevelStatus()
    {
        // Both levels are deselected first. Then level 1 is highlighted for level 1 and level 2
        // for any other value.
        level1Image.color = deselectedColor;
        level2Image.color = deselectedColor;

        if (GlobalData.currentLevel == 1)
        {
            level1Image.color = selectedColor;
        }
        else
        {
            level2Image.color = selectedColor;
        }
    }

    public void ShowCloudServiceUI()
    {
        StartCoroutine(ShowAndHide(cloudServiceParent, cloudServiceButtons, homeButtonsParent, homeButtons));
    }

    void Update()
    {
        if (GlobalData.isInGamePlay)
        {
            commonButton.SetActive(false);
        }
        else
        {
            commonButton.SetActive(true);
        }
    }

    public void ShowSettingsUI()
    {
        StartCoroutine(ShowAndHide(settingsParent, settingsButtons, homeButtonsParent, homeButtons));
    }

    public void ShowReviveOption()
    {
        Notify.OpenPopUp(Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.resume)), Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.resume_game)), TYPE.REVIVAL);
    }

    public void ShowGameOverUI()
    {
        // The replay button becomes the main button, so the next main-button swap zooms it out.
        lastMainButton = gameOverReplay;
        gameOverParent.SetActive(true);
        homeButtonsParent.SetActive(true);
        StartCoroutine(ShowingGameOverUI());
    }

    public void HideGameOverUI()
    {
        // Halts a game-over show sequence that may still be running, along with every other
        // coroutine this component started, before the hide runs.
        StopAllCoroutines();
        StartCoroutine(Action.ZoomTo(gameOverImagePanel, PV.VECTOR_0, .5f));
        Manage.Instance.coreCamera.backgroundColor = ColorBank.currentColors[0];
        StartCoroutine(HidingGameOverUI());
    }

    public void HideMenu(Action<bool> isInGamePlay)
    {
        StartCoroutine(HidingLabel(logo));
        StartCoroutine(Action.ZoomTo(playButton, Vector2.zero, .2f));
        // The caller's callback gets true only after Hiding reports done, which is just before the
        // home group is deactivated.
        StartCoroutine(Hiding(homeButtonsParent, homeButtons, (bool done) => {
            if (done)
                isInGamePlay(true);
        }));
    }

    Vector2 GetCommonButtonsSIze()
    {
        // Common buttons end at PV.VECTOR_P9 scale during game over and PV.VECTOR_1 scale
        // otherwise.
        if (GlobalData.isInGameOver)
        {
            return PV.VECTOR_P9;
        }
        else
        {
            return PV.VECTOR_1;
        }
    }

    IEnumerator ShowingGameOverUI()
    {
        // Sequence: hide the menu, zoom in the panel and hide the score, bounce the replay button
        // to PV.VECTOR_1 then settle it at PV.VECTOR_P9, fade in the home buttons and labels, then
        // possibly show an ad. Clicks are re-enabled before the final wait, and the offer checks
        // run last.
        menuParent.SetActive(false);

        yield return PV.WAIT_FOR_1; // Wait for menu to hide

        StartCoroutine(Action.ZoomTo(gameOverImagePanel, PV.VECTOR_20, .3f));
        ScoreManager.Instance.HideScore();

        yield return PV.WAIT_FOR_P2;

        StartCoroutine(Action.ZoomTo(gameOverReplay, PV.VECTOR_1, .2f));

        yield return PV.WAIT_FOR_P2;

        StartCoroutine(Action.ZoomTo(gameOverReplay, PV.VECTOR_P9, .2f));

        yield return PV.WAIT_FOR_P2;

        // Showing requires a callback, so an empty one is passed.
        StartCoroutine(Showing(menuButtonParent, homeButtons, (bool done) => { }));

        StartCoroutine(ShowingLabel(gameOverLabel));

        yield return PV.WAIT_FOR_P2;

        StartCoroutine(ShowingLabel(gameOverScoreLabel));


        // A full-screen ad is considered only when RateApp.CheckForReviewApp returns false and
        // REMOVE_AD has not been purchased.
        if (!RateApp.CheckForReviewApp() && !IStore.IsPurchased(IStoreIDS.REMOVE_AD))
            AdScheme.Instance.ShowFullScreenAdIfAppropriate();

        Buttons.isClickable = true;

        Manage.Instance.DeactiveAll();
        Manage.Instance.shadowRay.transform.localScale = PV.VECTOR_0;

        yield return PV.WAIT_FOR_P5;

        IncentiveService.Instance.CheckToShowOffer();
        IncentiveService.Instance.CheckToUnlockCharacter();
    }

    IEnumerator HidingGameOverUI()
    {
        // Clicks are blocked first. Gameplay resumes after the first wait while the panel is still
        // zooming out, and allowToClick is set only after gameOverParent is deactivated.
        Buttons.isClickable = false;

        StartCoroutine(HidingLabel(gameOverLabel));
        StartCoroutine(HidingLabel(gameOverScoreLabel));
        StartCoroutine(Hiding(menuButtonParent, homeButtons));

        StartCoroutine(Action.ZoomTo(gameOverReplay, PV.VECTOR_0, .2F));

        yield return PV.WAIT_FOR_P2;

        CircleCell.Active();
        GlobalData.isInGamePlay = true;
        StartCoroutine(Action.ZoomTo(gameOverImagePanel, PV.VECTOR_0, .3f));

        yield return PV.WAIT_FOR_P2;
        yield return PV.WAIT_FOR_P2;

        gameOverParent.SetActive(false);

        GlobalData.allowToClick = true;

        yield return null;
    }

    IEnumerator ShowAndHide(GameObject showParent, GameObject[] showButtons, GameObject hideParent, GameObject[] hideButtons)
    {
        // The coroutine itself returns after one frame; the real work goes on in the nested
        // coroutines and their callbacks. The new group starts showing only after the old one
        // reports done hiding.
        Buttons.isClickable = false;
        isChangingMenu = true;

        StartCoroutine(ShowAndHideMainButton());

        StartCoroutine(Hiding(hideParent, hideButtons, (bool done) => {
            if (done)
            {
                StartCoroutine(Showing(showParent, showButtons, (bool donwShowing) => {
                    isChangingMenu = false;
                    Buttons.isClickable = true;
                    // Records the group now shown and the one just hidden, so a later Back call
                    // can swap them.
                    currentCommonButtonParent = showParent;
                    nextCommonButtonParent = hideParent;
                    nextCommonButtonParent.SetActive(false);

                    Notify.ClosePopUp();
                    Notify.HideProgressBar();
                }));
            }
        }));

        yield return null;
    }

    IEnumerator Hiding(GameObject parent, GameObject[] buttons, Action<bool> done)
    {
        // The group zooms to PV.VECTOR_1_P5 while each button's bg and icon fade toward -1.1.
        // Every button must carry a UIContent component or the access throws.
        StartCoroutine(Action.ZoomTo(parent, PV.VECTOR_1_P5, .2f));

        for (int i = 0; i < buttons.Length; i++)
        {
            StartCoroutine(Action.FadeTo(buttons[i].GetComponent<UIContent>().bg, -1.1f, .2f));
            StartCoroutine(Action.FadeTo(buttons[i].GetComponent<UIContent>().icon, -1.1f, .2f));
        }

        yield return PV.WAIT_FOR_P2;
        yield return PV.WAIT_FOR_P2;

        // The callback runs before the parent is deactivated, so work it starts begins while this
        // group is still active for that moment.
        done(true);
        parent.SetActive(false);

        yield return null;
    }

    /// <summary>
    /// Same animation as the overload above, for callers that need no completion callback.
    /// </summary>
    IEnumerator Hiding(GameObject parent, GameObject[] buttons)
    {
        StartCoroutine(Action.ZoomTo(parent, PV.VECTOR_1_P5, .2f));

        for (int i = 0; i < buttons.Length; i++)
        {
            StartCoroutine(Action.FadeTo(buttons[i].GetComponent<UIContent>().bg, -1.1f, .2f));
            StartCoroutine(Action.FadeTo(buttons[i].GetComponent<UIContent>().icon, -1.1f, .2f));
        }

        yield return PV.WAIT_FOR_P2;
        yield return PV.WAIT_FOR_P2;

        parent.SetActive(false);

        yield return null;
    }

    IEnumerator Showing(GameObject parent, GameObject[] buttons, Action<bool> done)
    {
        // The parent is activated first, then zoomed to the size from GetCommonButtonsSIze while
        // its buttons fade toward 1.2.
        parent.SetActive(true);

        StartCoroutine(Action.ZoomTo(parent, GetCommonButtonsSIze(), .2f));

        for (int i = 0; i < buttons.Length; i++)
        {
            StartCoroutine(Action.FadeTo(buttons[i].GetComponent<UIContent>().bg, 1.2f, .2f));
            StartCoroutine(Action.FadeTo(buttons[i].GetComponent<UIContent>().icon, 1.2f, .2f));
        }

        yield return PV.WAIT_FOR_P2;
        yield return PV.WAIT_FOR_P2;

        done(true);
    }

    /// <summary>
    /// Both label moves start with the same nudge to VECTOR_0_430_0 before the final position.
    /// </summary>
    IEnumerator HidingLabel(GameObject label)
    {
        StartCoroutine(Action.Move(label, PV.VECTOR_0_430_0, .2f));
        yield return PV.WAIT_FOR_P2;
        // Hidden labels end at PV.VECTOR_0_900_0, while shown labels end at PV.VECTOR_0_480_0.
        StartCoroutine(Action.Move(label, PV.VECTOR_0_900_0, .2f));
    }

    IEnumerator ShowingLabel(GameObject label)
    {
        StartCoroutine(Action.Move(label, PV.VECTOR_0_430_0, .2f));
        yield return PV.WAIT_FOR_P2;
        StartCoroutine(Action.Move(label, PV.VECTOR_0_480_0, .2f));
    }

    IEnumerator ShowAndHideMainButton()
    {
        nextMainButton.SetActive(true);
        // The current main button zooms out, then the next one overshoots to PV.VECTOR_1_P3 before
        // settling at the common button size.
        StartCoroutine(Action.ZoomTo(lastMainButton, PV.VECTOR_0, .3f));

        yield return PV.WAIT_FOR_P2;

        StartCoroutine(Action.ZoomTo(nextMainButton, PV.VECTOR_1_P3, .2f));

        yield return PV.WAIT_FOR_P2;
        StartCoroutine(Action.ZoomTo(nextMainButton, GetCommonButtonsSIze(), .2f));


        // The references are swapped so the next call reverses the roles; the old button, already
        // zoomed out, is deactivated.
        var temp = lastMainButton;
        lastMainButton = nextMainButton;
        nextMainButton = temp;
        nextMainButton.SetActive(false);
    }
}
