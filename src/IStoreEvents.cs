/*
 * Connects the Soomla Store library's store events to the game's UI. Start subscribes the handlers
 * and initializes the store. Each handler then shows or hides a progress bar, opens a localized
 * popup, or updates ads and currency. When the store finishes initializing, ads are set up and
 * CHARACTER_1 is granted. The progress bar shown when a REMOVE_AD purchase starts is hidden by the
 * purchased, cancelled and error handlers. Restore events use the same bar once
 * InitializeRestoreTransactionEvents has been called.
 */
using Soomla.Store;
using UnityEngine;
using System.Linq.Expressions;
public class IStoreEvents : MonoBehaviour
{

    void Start()
    {

        // Handlers are attached before Initialize runs, so the initialized event it raises is not
        // missed.
        StoreEvents.OnSoomlaStoreInitialized += this.OnSoomlaStoreInitialized;
        StoreEvents.OnItemPurchaseStarted += this.OnItemPurchaseStarted;
        StoreEvents.OnItemPurchased += this.OnItemPurchased;
        StoreEvents.OnMarketPurchaseCancelled += this.OnMarketPurchaseCancelled;
        StoreEvents.OnUnexpectedStoreError += this.OnUnexpectedStoreError;

        if (!SoomlaStore.Initialized)
        {
            // Runs only while the store is uninitialized; later instances just add their own
            // handlers.
            SoomlaStore.Initialize(new IStoreCredits());
        }
    }
    /// <summary>
    /// Static, so only the first call from any instance subscribes the restore handlers, and they
    /// stay bound to that instance; later calls do nothing.
    /// </summary>
    static bool isRestoreTransactionInitialized = false;
    public void InitializeRestoreTransactionEvents()
    {
        if (!isRestoreTransactionInitialized)
        {
            isRestoreTransactionInitialized = true;
            StoreEvents.OnRestoreTransactionsStarted += this.OnRestoreTransactionsStarted;
            StoreEvents.OnRestoreTransactionsFinished += this.OnRestoreTransactionsFinished;
        }
    }
    private void OnSoomlaStoreInitialized()
    {
        AdScheme.Instance.Init();
        AdScheme.CheckToRemoveAd();
        // Grants one CHARACTER_1 when none is owned, so the player starts with it.
        if (!IStore.IsPurchased(IStoreIDS.CHARACTER_1))
        {
            IStore.Give(IStoreIDS.CHARACTER_1, 1);
        }
    }

    /// <summary>
    /// No-op callback passed to ShowProgressBar; the shown/hidden flag it receives is ignored.
    /// </summary>
    private System.Action<bool> onPurchaseProgressShown = (isShowing) => { };
    private void OnItemPurchaseStarted(PurchasableVirtualItem pv)
    {
        // Only the ad-removal purchase shows a progress bar; other items start without one.
        if (pv.ID == IStoreIDS.REMOVE_AD)
        {
            Notification.Notify.ShowProgressBar(onPurchaseProgressShown);
        }
    }

    private void OnItemPurchased(PurchasableVirtualItem pv, string s)
    {
        // Hidden for every item, including ones that never showed the bar.
        Notification.Notify.HideProgressBar();
        if (pv.ID == IStoreIDS.REMOVE_AD)
        {
            AdScheme.CheckToRemoveAd();
            // Popup texts come from passing a lambda on a Messages field to
            // Localize.GetMemberName, then passing that result to GetTextValue.
            Notification.Notify.OpenPopUp(Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.congratulation)), Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.removed_all_ad)), Notification.TYPE.SUCCESS);
        }
        else
        {
            // Any other item refreshes the balance through PurchaseManager.
            PurchaseManager.Insatnce.GetBalance();
        }
    }
    private System.Action<bool> onRestoreProgressShown = (isShowing) => { };
    private void OnRestoreTransactionsStarted()
    {
        Notification.Notify.ShowProgressBar(onRestoreProgressShown);
    }


    private void OnMarketPurchaseCancelled(PurchasableVirtualItem pv)
    {
        Notification.Notify.HideProgressBar();
        Notification.Notify.OpenPopUp(Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.oops)), Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.there_was_a_problem_during_purchase)), Notification.TYPE.ERROR);
    }

    private void OnRestoreTransactionsFinished(bool success)
    {
        Notification.Notify.HideProgressBar();
        if (success)
        {
            Notification.Notify.OpenPopUp(Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.congratulation)), Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.restored_all_items)), Notification.TYPE.SUCCESS);
        }
        else
        {
            Notification.Notify.OpenPopUp(Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.oops)), Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.there_was_a_problem_during_restore_purchase)), Notification.TYPE.ERROR);
        }
    }

    private void OnUnexpectedStoreError(int error)
    {
        Notification.Notify.HideProgressBar();

        // Shows the same purchase-problem text as a cancelled purchase; the error code is not
        // used.
        Notification.Notify.OpenPopUp(Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.oops)), Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.there_was_a_problem_during_purchase)), Notification.TYPE.ERROR);

    }
}
