// Stand-in for Soomla Store (billing): goods from the assets given to Initialize; the market never pays.
using System;
using System.Collections.Generic;

namespace Soomla.Store
{
    public interface IStoreAssets
    {
        int GetVersion();
        VirtualCurrency[] GetCurrencies();
        VirtualGood[] GetGoods();
        VirtualCurrencyPack[] GetCurrencyPacks();
        VirtualCategory[] GetCategories();
    }

    public class VirtualItem
    {
        public string Name, Description, ItemId;
    }

    public class PurchasableVirtualItem : VirtualItem { }

    public class VirtualGood : PurchasableVirtualItem { }

    public class LifetimeVG : VirtualGood
    {
        public LifetimeVG(string name, string description, string itemId, PurchaseWithMarket purchaseType)
        {
            Name = name;
            Description = description;
            ItemId = itemId;
        }
    }

    public class PurchaseWithMarket
    {
        /// <summary>
        /// The product id and price are discarded here.
        /// </summary>
        public PurchaseWithMarket(string productId, double price) { }
    }

    public class VirtualCurrency { }

    public class VirtualCurrencyPack { }

    public class VirtualCategory { }

    public static class StoreEvents
    {
        public static Action OnSoomlaStoreInitialized = delegate { };
        public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase = delegate { };
        public static Action<bool> OnRestoreTransactionsFinished = delegate { };
    }

    public static class SoomlaStore
    {
        static bool initialized;

        public static void Initialize(IStoreAssets assets)
        {
            foreach (VirtualGood good in assets.GetGoods()) StoreInfo.items[good.ItemId] = good;
            initialized = true;
            StoreEvents.OnSoomlaStoreInitialized();
        }

        public static void StartIabServiceInBg() { Console.WriteLine("[store] billing service started"); }

        public static void StopIabServiceInBg() { Console.WriteLine("[store] billing service stopped"); }

        public static void RestoreTransactions() { StoreEvents.OnRestoreTransactionsFinished(initialized); }
    }

    public static class StoreInventory
    {
        public static void BuyItem(string itemId)
        {
            // Looks the item up (an unknown id throws) and logs, nothing more. OnMarketPurchase is
            // never raised and no balance changes. In Soomla, BuyItem opens the market purchase
            // and raises that event once payment succeeds.
            StoreInfo.GetItemByItemId(itemId);
            Console.WriteLine("[store] purchase of " + itemId + " started");
        }

        /// <summary>For tests only: the one way to own a good.</summary>
        public static void GiveItem(string itemId, int amount)
        {
            VirtualGoodsStorage.balances[itemId] = VirtualGoodsStorage.GetBalance(StoreInfo.GetItemByItemId(itemId)) + amount;
        }
    }

    public static class StoreInfo
    {
        internal static Dictionary<string, VirtualItem> items = new Dictionary<string, VirtualItem>();

        public static VirtualItem GetItemByItemId(string itemId)
        {
            VirtualItem item;
            if (!items.TryGetValue(itemId, out item)) throw new Exception("unknown item " + itemId);
            return item;
        }
    }

    public static class VirtualGoodsStorage
    {
        internal static Dictionary<string, int> balances = new Dictionary<string, int>();

        public static int GetBalance(VirtualItem item)
        {
            int balance;
            balances.TryGetValue(item.ItemId, out balance);
            return balance;
        }
    }
}
