// Stand-in for the Soomla store plug-in (Soomla.Store) and the device's billing service behind it.
// Balances are real and kept like PlayerPrefs. Items priced in stars are bought for real; items priced
// in money go to billing, which never takes a payment: the purchase is cancelled. Only a test's own
// call (Billing.ApproveNextPurchase) lets one market purchase through. Restore finds no purchases.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store
{
    public interface IStoreAssets
    {
        VirtualCurrency[] GetCurrencies();
        VirtualGood[] GetGoods();
    }

    public abstract class VirtualItem
    {
        public string ItemId;
        protected VirtualItem(string name, string description, string itemId) { ItemId = itemId; }
        public string ID => ItemId;
    }

    public class VirtualCurrency : VirtualItem
    {
        public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId) { }
    }

    public abstract class PurchaseType { }

    public class PurchaseWithVirtualItem : PurchaseType
    {
        public string TargetItemId;
        public int Amount;
        public PurchaseWithVirtualItem(string targetItemId, int amount) { TargetItemId = targetItemId; Amount = amount; }
    }

    public class PurchaseWithMarket : PurchaseType
    {
        public string ProductId;
        public double Price;
        public PurchaseWithMarket(string productId, double price) { ProductId = productId; Price = price; }
    }

    public abstract class PurchasableVirtualItem : VirtualItem
    {
        public PurchaseType PurchaseType;
        protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId) { PurchaseType = purchaseType; }
    }

    public abstract class VirtualGood : PurchasableVirtualItem
    {
        protected VirtualGood(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) { }
    }

    /// <summary>Owned once and for ever: its balance is 0 or 1.</summary>
    public class LifetimeVG : VirtualGood
    {
        public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) { }
    }

    public class InsufficientFundsException : Exception
    {
        public InsufficientFundsException(string itemId) : base("Not enough " + itemId) { }
    }

    public class VirtualItemNotFoundException : Exception
    {
        public VirtualItemNotFoundException(string itemId) : base("No item " + itemId) { }
    }

    public static class StoreEvents
    {
        public static Action OnSoomlaStoreInitialized = delegate { };
        public static Action<PurchasableVirtualItem> OnItemPurchaseStarted = delegate { };
        public static Action<PurchasableVirtualItem, string> OnItemPurchased = delegate { };
        public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled = delegate { };
        public static Action<int> OnUnexpectedStoreError = delegate { };
        public static Action OnRestoreTransactionsStarted = delegate { };
        public static Action<bool> OnRestoreTransactionsFinished = delegate { };
    }

    public static class SoomlaStore
    {
        internal static Dictionary<string, VirtualItem> items = new Dictionary<string, VirtualItem>();
        public static bool Initialized { get; private set; }

        public static void Initialize(IStoreAssets assets)
        {
            foreach (var c in assets.GetCurrencies()) items[c.ItemId] = c;
            foreach (var g in assets.GetGoods()) items[g.ItemId] = g;
            Initialized = true;
            StoreEvents.OnSoomlaStoreInitialized();
        }

        public static void RestoreTransactions()
        {
            StoreEvents.OnRestoreTransactionsStarted();
            Console.WriteLine("[Billing] restore: no purchases on record");
            StoreEvents.OnRestoreTransactionsFinished(true);
        }
    }

    public static class StoreInventory
    {
        const string BALANCE = "soomla.balance.";

        public static int GetItemBalance(string itemId) => PlayerPrefs.GetInt(BALANCE + itemId);

        public static void GiveItem(string itemId, int amount)
        {
            bool lifetime = SoomlaStore.items.TryGetValue(itemId, out var item) && item is LifetimeVG;
            PlayerPrefs.SetInt(BALANCE + itemId, lifetime ? (amount > 0 ? 1 : 0) : GetItemBalance(itemId) + amount);
        }

        public static void BuyItem(string itemId)
        {
            if (!SoomlaStore.items.TryGetValue(itemId, out var found) || !(found is PurchasableVirtualItem item))
                throw new VirtualItemNotFoundException(itemId);
            if (item is LifetimeVG && GetItemBalance(itemId) > 0) return;
            if (item.PurchaseType is PurchaseWithVirtualItem price)
            {
                if (GetItemBalance(price.TargetItemId) < price.Amount) throw new InsufficientFundsException(price.TargetItemId);
                StoreEvents.OnItemPurchaseStarted(item);
                GiveItem(price.TargetItemId, -price.Amount);
                GiveItem(itemId, 1);
                StoreEvents.OnItemPurchased(item, "");
                return;
            }
            var market = (PurchaseWithMarket)item.PurchaseType;
            StoreEvents.OnItemPurchaseStarted(item);
            if (Billing.Charge(market))
            {
                GiveItem(itemId, 1);
                StoreEvents.OnItemPurchased(item, "");
            }
            else StoreEvents.OnMarketPurchaseCancelled(item);
        }
    }

    /// <summary>The device's billing service. It answers unpaid.</summary>
    public static class Billing
    {
        static bool approveNext;

        /// <summary>For tests only: the next market purchase is answered as paid.</summary>
        public static void ApproveNextPurchase() => approveNext = true;

        internal static bool Charge(PurchaseWithMarket market)
        {
            bool paid = approveNext;
            approveNext = false;
            Console.WriteLine($"[Billing] {market.ProductId} for {market.Price:0.00}: " + (paid ? "paid (test)" : "not paid, purchase cancelled"));
            return paid;
        }
    }
}
