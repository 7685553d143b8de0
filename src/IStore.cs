/*
 * Static helpers over the Soomla store inventory check ownership, buy, grant, read balances and
 * restore purchases. A failed Buy hides the progress bar and shows a localized error popup.
 */
using UnityEngine;
using Soomla.Store;
using System;
using System.Linq.Expressions;

public class IStore : MonoBehaviour {
	
	public static bool IsPurchased (string id)
	{
		// Before the store initializes, every item reads as not purchased.
		if(!SoomlaStore.Initialized)
		{
			return false;
		}
		// Only a balance of exactly 1 counts as owned; 0 or 2 both return false.
		if(StoreInventory.GetItemBalance(id) == 1)
		{
			return true;
		}
		return false;
	}

	public static void Buy (string id)
	{
		try{
			StoreInventory.BuyItem(id);
		}catch(Exception){
			Notification.Notify.HideProgressBar();
			Notification.Notify.OpenPopUp(Localize.Instance.GetTextValue(Localize.GetMemberName(() => Messages.oops)), Localize.Instance.GetTextValue(Localize.GetMemberName(()=> Messages.there_was_a_problem_during_purchase)), Notification.TYPE.ERROR);
		}
	}

	public static void Give (string id, int amount)
	{
		StoreInventory.GiveItem(id,amount);
	}

	public static int GetBalance (string id)
	{
		return StoreInventory.GetItemBalance(id);
	}

	public static void Restore ()
	{
		// Restore-transaction events are set up before the restore request is sent.
		Singleton<IStoreEvents>.Instance.InitializeRestoreTransactionEvents();
		SoomlaStore.RestoreTransactions();
	}
}
