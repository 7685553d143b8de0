using System.Collections.Generic;
using Soomla.Store;

/// <summary>
/// The store's assets: stars ("vc"), the 29 characters at 100 stars each, and ".removead", paid with
/// money under the market product BUILD_ID + REMOVE_AD.
/// </summary>
public class IStoreCredits : IStoreAssets
{
    public const int CHARACTER_PRICE = 100;
    const int CHARACTERS = 29;
    const double REMOVE_AD_PRICE = 0.99;

    public VirtualCurrency[] GetCurrencies()
    {
        return new VirtualCurrency[] { new VirtualCurrency("Stars", "Stars picked up in play", IStoreIDS.VIRTUAL_CURRENCY) };
    }

    public VirtualGood[] GetGoods()
    {
        var goods = new List<VirtualGood>();
        goods.Add(new LifetimeVG("Remove Ads", "No more full-screen ads", IStoreIDS.REMOVE_AD, new PurchaseWithMarket(IStoreIDS.BUILD_ID + IStoreIDS.REMOVE_AD, REMOVE_AD_PRICE)));
        for (int i = 1; i <= CHARACTERS; i++)
        {
            goods.Add(new LifetimeVG("Character" + i, "A character", "Character" + i, new PurchaseWithVirtualItem(IStoreIDS.VIRTUAL_CURRENCY, CHARACTER_PRICE)));
        }
        return goods.ToArray();
    }
}
