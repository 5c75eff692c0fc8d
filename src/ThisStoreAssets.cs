/*
 * Store catalog for SoomlaStore.Initialize, holding one lifetime no-ads good bought through the
 * market and no currencies, packs or categories.
 */
using UnityEngine;
using Soomla.Store;


public class ThisStoreAssets : IStoreAssets {
    /// <summary>
    /// Serves as both the item id and the market product id, and ThisStoreScript buys and restores
    /// with the same literal.
    /// </summary>
    public const string NO_ADS_LIFETIME_PRODUCT_ID = "no_ads";

    public static VirtualGood NO_ADS_LTVG = new LifetimeVG("No Ads", "No More Ads!", NO_ADS_LIFETIME_PRODUCT_ID,
        new PurchaseWithMarket(NO_ADS_LIFETIME_PRODUCT_ID, 1.99)
    );

    public int GetVersion() {
        return 0;
    }

    public VirtualCurrency[] GetCurrencies() {
        return new VirtualCurrency[]{ };
    }

    public VirtualGood[] GetGoods() {
        return new VirtualGood[] { NO_ADS_LTVG };
    }

    public VirtualCurrencyPack[] GetCurrencyPacks() {
        return new VirtualCurrencyPack[]{ };
    }

    public VirtualCategory[] GetCategories() {
        return new VirtualCategory[]{ };
    }
}
