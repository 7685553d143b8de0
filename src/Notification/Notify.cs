using UnityEngine;
using UnityEngine.UI;

namespace Notification
{
    /// <summary>
    /// SUCCESS and ERROR show OK; FACEBOOK adds like, share and invite; REVIVAL shows yes and no with
    /// the Revival countdown; PAUSE closes to resume; RATE adds the rate button.
    /// </summary>
    public enum TYPE
    {
        SUCCESS, ERROR, FACEBOOK, REVIVAL, PAUSE, RATE
    }

    /// <summary>
    /// The scene's pop-up and progress bar, opened and closed through static calls. Each scene that
    /// uses them holds its own, and the last to wake serves the calls.
    /// </summary>
    public class Notify : MonoBehaviour
    {
        static Notify Instance;
        public GameObject popUp, progressBar, ok, facebook, revival, rate;
        public Text title, message;
        TYPE type;

        void Awake()
        {
            Instance = this;
        }

        public static void OpenPopUp(string title, string message, TYPE type)
        {
            Instance.type = type;
            Instance.title.text = title;
            Instance.message.text = message;
            Instance.ok.SetActive(type != TYPE.REVIVAL);
            Instance.facebook.SetActive(type == TYPE.FACEBOOK);
            // Switched off first, so a new revival offer restarts its countdown.
            Instance.revival.SetActive(false);
            Instance.revival.SetActive(type == TYPE.REVIVAL);
            Instance.rate.SetActive(type == TYPE.RATE);
            Instance.popUp.SetActive(true);
        }

        /// <summary>
        /// Does nothing when no pop-up is open. A revival offer closed while play has not resumed goes
        /// on to the game-over screen; a pause pop-up resumes the game.
        /// </summary>
        public static void ClosePopUp()
        {
            if (!Instance.popUp.activeSelf)
                return;
            Instance.popUp.SetActive(false);
            if (Instance.type == TYPE.REVIVAL && !GlobalData.isInGamePlay)
            {
                Manage.Instance.EndGame();
            }
            else if (Instance.type == TYPE.PAUSE)
            {
                Manage.Instance.Resume();
            }
        }

        public static void ShowProgressBar(System.Action<bool> isShowing)
        {
            Instance.progressBar.SetActive(true);
            isShowing(true);
        }

        public static void HideProgressBar()
        {
            Instance.progressBar.SetActive(false);
        }

        /// <summary>
        /// The revival offer's yes: a video that, watched to the end, revives the round.
        /// </summary>
        public void Revive()
        {
            AdScheme.Instance.ShowVideoAd(VideoType.REVIVAL_OFFER);
        }
    }
}
