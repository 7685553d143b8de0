/*
 * Decides which reward offer the menu shows and pays out rewards. Start hides all offer widgets
 * and picks the first-time, daily or watch-ad offer, recording it in CURRENT_OFFER. It also shows
 * the character-unlock button when the balance covers the price, and dims FB buttons already used.
 * DoCelebration, run when the current offer is claimed, gives 80 currency, records the claim in
 * PlayerPrefs, shows success80 and rechecks the unlock. Offer state lives in PlayerPrefs keys and
 * in a static counter.
 */
using UnityEngine;
using UnityEngine.UI;

public class IncentiveService : MonoBehaviour {

    public static IncentiveService Instance;
    public GameObject watchAdButton, freeOfferButton, success, success80, likeButton, shareButton, inviteButton;
    public GameObject characterOfferButton, characterUnlockCelebrationButton;
    public Image itemImage;
    public ParticleSystem starParticle, starParticleForCharacter;
    const int MAX_HOURS_TO_SHOW_DAILY_OFFER = 6;
    const string DAILY_OFFER_TIME = "DAILY_OFFER_TIME";
    const string FIRST_TIME_OFFER = "IS_BONUS_FIRST_TIME";
    public const string FB_LIKED = "FB_LIKED";
    public const string FB_INVITED = "FB_INVITED";
    public const string FB_SHARED = "FB_SHARED";
    /// <summary>
    /// Static, so the counter keeps counting across scene reloads and instances within one run, and
    /// starts again at 0 on each launch.
    /// </summary>
    static int MAX_FIRST_TIME_OFFER_COUNTER = 3, FIRST_TIME_OFFER_COUNTER = 0;

    public OFFERS CURRENT_OFFER;

    public enum OFFERS
    {
        FIRST_TIME, DAILY, WATCH_AD, FACEBOOK_LIKE, FACEBOOK_SHARE, FACEBOOK_INVITE
    }

    void Awake()
    {
        // The first instance becomes Instance; later ones leave it unchanged.
        if(Instance == null)
        {
            Instance = this;
        }
        
    }

    // Use this for initialization
    void Start () {
        // Passing null hides all four offer widgets before one is chosen.
        ActiveOfferButton(null);
        CheckToShowOffer();
        CheckToUnlockCharacter();
        CheckFBStatus();  
    }

    public void CheckToUnlockCharacter()
    {
        // Needs both enough VIRTUAL_CURRENCY for CHARACTER_PRICE and PurchaseManager reporting
        // characters still available.
        if(IStore.GetBalance(IStoreIDS.VIRTUAL_CURRENCY) >= IStoreCredits.CHARACTER_PRICE && PurchaseManager.Insatnce.IsCharactersAvailable())
        {
            ActiveUnlockCharacterButton(characterOfferButton);
        }
    }

    public void CheckToShowOffer()
    {
        if (IsToShowFirstTimeFreeOffer())
        {
            CURRENT_OFFER = OFFERS.FIRST_TIME;
            ActiveOfferButton(freeOfferButton);

        }
        else if (IsToShowDailyOffer())
        {
            CURRENT_OFFER = OFFERS.DAILY;
            ActiveOfferButton(freeOfferButton);

        }

        // Checked after the free offers and overrides them when a video is available. It marks the
        // first-time offer as taken and restarts the daily timer. It also replaces the shown
        // button, since ActiveOfferButton hides the others.
        if (IsToShowVideoAdOffer())
        {
            SetFlagToFirstTimeOffer();
            SaveCurrentTime(DAILY_OFFER_TIME);
            CURRENT_OFFER = OFFERS.WATCH_AD;
            ActiveOfferButton(watchAdButton);

        }
    }

    public void CheckFBStatus()
    {
        if (IsAlreadyDoneInFB(FB_LIKED))
        {
            DisableButton(likeButton);
        }
        if (IsAlreadyDoneInFB(FB_INVITED))
        {
            DisableButton(inviteButton);
        }
        if (IsAlreadyDoneInFB(FB_SHARED))
        {
            DisableButton(shareButton);
        }
    }
    public void UnlockCharacter()
    {
        GameObject g = PurchaseManager.Insatnce.UnlockRandomCharacter();
        // Shows the unlocked character's sprite, taken from its PlayerInfo, in the celebration
        // image.
        itemImage.sprite = g.GetComponent<PlayerInfo>().characterImage.sprite;
        // Stop before Play restarts the burst even while it is still playing.
        starParticleForCharacter.Stop();
        starParticleForCharacter.Play();
        SoundManager.Instance.PlaySound(SoundManager.Instance.celebrate);
        ActiveUnlockCharacterButton(characterUnlockCelebrationButton);
    }
    public void DoCelebration()
    {
        // Every case pays 80; they differ in what they record. FIRST_TIME sets its flag, DAILY
        // restarts the timer and WATCH_AD records nothing. Each FB case sets its key and reruns
        // CheckFBStatus, which disables that button.
        switch (CURRENT_OFFER)
        {
            case OFFERS.FIRST_TIME:
                IStore.Give(IStoreIDS.VIRTUAL_CURRENCY, 80);
                SetFlagToFirstTimeOffer();
                ActiveOfferButton(success80);
                break;
            case OFFERS.DAILY:
                IStore.Give(IStoreIDS.VIRTUAL_CURRENCY, 80);
                SaveCurrentTime(DAILY_OFFER_TIME);
                ActiveOfferButton(success80);
                break;
            case OFFERS.WATCH_AD:
                IStore.Give(IStoreIDS.VIRTUAL_CURRENCY, 80);
                ActiveOfferButton(success80);
                break;
            case OFFERS.FACEBOOK_LIKE:
                IStore.Give(IStoreIDS.VIRTUAL_CURRENCY, 80);
                SetFlagToFB(FB_LIKED);
                CheckFBStatus();
                ActiveOfferButton(success80);
                break;
            case OFFERS.FACEBOOK_SHARE:
                IStore.Give(IStoreIDS.VIRTUAL_CURRENCY, 80);
                SetFlagToFB(FB_SHARED);
                CheckFBStatus();
                ActiveOfferButton(success80);
                break;
            case OFFERS.FACEBOOK_INVITE:
                IStore.Give(IStoreIDS.VIRTUAL_CURRENCY, 80);
                SetFlagToFB(FB_INVITED);
                CheckFBStatus();
                ActiveOfferButton(success80);
                break;
        }
        starParticle.Stop();
        starParticle.Play();   
        SoundManager.Instance.PlaySound(SoundManager.Instance.celebrate); 
        // The payout may have raised the balance to the character price.
        CheckToUnlockCharacter();
    }

    bool IsAlreadyDoneInFB(string key)
    {
        // A missing key reads as 0, so only keys set to 1 by SetFlagToFB count as done.
        return PlayerPrefs.GetInt(key) == 1 ? true : false;
    }

    bool IsToShowFirstTimeFreeOffer()
    {
        // Counts every call. With a max of 3, the flag is only read from the third call onward,
        // for example the third Start in a run; before that the daily offer is tried instead.
        FIRST_TIME_OFFER_COUNTER++;
        if (FIRST_TIME_OFFER_COUNTER >= MAX_FIRST_TIME_OFFER_COUNTER)
        {
            // Offered while the flag is still 0, that is, until SetFlagToFirstTimeOffer stores 1.
            return PlayerPrefs.GetInt(FIRST_TIME_OFFER) == 0 ? true : false;
        }
        return false;
    }

    bool IsToShowDailyOffer()
    {
        string timeString = PlayerPrefs.GetString(DAILY_OFFER_TIME);
        // With no saved time, the first check starts the timer and shows nothing, so the offer can
        // first appear six hours later.
        if (timeString == string.Empty)
        {
            SaveCurrentTime(DAILY_OFFER_TIME);
            return false;
        }
        else
        {
            System.DateTime prev = GetTime(timeString);
            System.DateTime now = System.DateTime.Now;
            // Example: a time saved at 09:00 and checked at 15:00 gives 6.0 hours, which meets
            // MAX_HOURS_TO_SHOW_DAILY_OFFER and shows the offer; a check at 14:59 does not.
            if ((now - prev).TotalHours >= MAX_HOURS_TO_SHOW_DAILY_OFFER)
            {
                return true;
            }
        }

        return false;
    }

    bool IsToShowVideoAdOffer()
    {
        return AdScheme.Instance.IsVideoAvailable();
    }

    void DisableButton(GameObject button)
    {
        // Finds the child named "Image" and passes its color, with 100, to Colors.Alpha. Disabling
        // the Button component stops clicks while the button stays visible.
        button.transform.Find("Image").gameObject.GetComponent<Image>().color = Colors.Alpha(button.transform.Find("Image").gameObject.GetComponent<Image>().color, 100);
        button.GetComponent<Button>().enabled = false;
    }

    System.DateTime GetTime(string timeString)
    {
        // Expects the six underscore-separated integers written by SaveCurrentTime, in year,
        // month, day, hour, minute, second order.
        string[] time = timeString.Split('_');
        return new System.DateTime(int.Parse(time[0]), int.Parse(time[1]), int.Parse(time[2]), int.Parse(time[3]), int.Parse(time[4]), int.Parse(time[5]));
    }

    void SetFlagToFB(string key)
    {
        PlayerPrefs.SetInt(key, 1);
    }
    void SetFlagToFirstTimeOffer()
    {
        PlayerPrefs.SetInt(FIRST_TIME_OFFER, 1);
    }
    void SaveCurrentTime(string key)
    {
        System.DateTime time = System.DateTime.Now;
        // Uses local time without zero padding, so 9:05:07 is stored as the parts 9, 5 and 7.
        // GetTime parses each part as an int, so padding is not needed.
        string now = time.Year + "_" + time.Month + "_" +
            time.Day + "_" + time.Hour + "_" + time.Minute + "_" + time.Second;
        PlayerPrefs.SetString(key, now);
    }

    public void ActiveOfferButton(GameObject button)
    {
        // The four offer widgets are mutually exclusive: all are hidden, then at most the given
        // one is shown. The FB buttons are not touched.
        watchAdButton.SetActive(false);
        freeOfferButton.SetActive(false);
        success.SetActive(false);
        success80.SetActive(false);

        if (button != null)
        {
            button.SetActive(true);
        }
    }

    public void ActiveUnlockCharacterButton(GameObject button)
    {
        // Same pattern for the two character widgets, kept apart from the offer group so one of
        // each can show at once.
        characterOfferButton.SetActive(false);
        characterUnlockCelebrationButton.SetActive(false);

        if (button != null)
        {
            button.SetActive(true);
        }
    }
}
