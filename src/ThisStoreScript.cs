/*
 * Runs the no-ads purchase flow on Soomla. Start hooks the store events and initializes the store
 * once per process, and PurchaseNoAds and Restore start market actions. The event handlers then
 * record the purchase, refill the hearts, close the window and show a result dialog.
 * OnMarketPurchase fires for both direct buys and restores, so boughtNow tells them apart.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Soomla.Store;

public class ThisStoreScript : MonoBehaviour {
    NoAd noAd;
    /// <summary>
    /// Static, so later instances of this script skip Initialize once the store has reported ready.
    /// </summary>
    private static bool initialized = false;
    bool boughtNow = false;

    void Start() {
        // Handlers are added on every Start and removed in OnDestroy, so a destroyed instance no
        // longer receives store events.
        StoreEvents.OnSoomlaStoreInitialized += OnSoomlaStoreInitialized;
        StoreEvents.OnMarketPurchase += OnMarketPurchase;
        StoreEvents.OnRestoreTransactionsFinished += OnRestoreTransactionsFinished;
        if (!initialized) {
            SoomlaStore.Initialize(new ThisStoreAssets());
        }
    }

    void OnDestroy() {
        StoreEvents.OnSoomlaStoreInitialized -= OnSoomlaStoreInitialized;
        StoreEvents.OnMarketPurchase -= OnMarketPurchase;
        StoreEvents.OnRestoreTransactionsFinished -= OnRestoreTransactionsFinished;
    }

    public void PurchaseNoAds() {
        if(!SaveManager.purchased) {
            try {
                StoreInventory.BuyItem("no_ads");
                // Set only when BuyItem returns without throwing; an exception leaves it false and
                // is only logged.
                boughtNow = true;
                UnityEngine.Debug.Log("buy item");
                FlurryManager.logEvent("Purchase", new Hashtable() { { "Log", "buy item" } });
            }
            catch ( Exception e ) {
                UnityEngine.Debug.Log( "Exception: " + e.Message );
                FlurryManager.logEvent("Purchase", new Hashtable() { { "Log", e.Message } });
            }
        }
    }
    
    public void OnSoomlaStoreInitialized() {
        initialized = true;
        // Starts the background billing service once the store is ready, and OnApplicationQuit
        // stops it.
        SoomlaStore.StartIabServiceInBg();
    }
    
    void OnApplicationQuit() {
        SoomlaStore.StopIabServiceInBg();
    }
    
    public void OnMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra) {
        // A purchase that was not marked as bought from this instance is treated as coming from a
        // restore.
        if (boughtNow) {
            UnityEngine.Debug.Log("on market purchase");
            FlurryManager.logEvent("Purchase", new Hashtable() { { "Log", "on market purchase, payload: " + payload } });
            OnPurchaseSucceeded();
            OnPurchaseDialog();
        }
        else {
            UnityEngine.Debug.Log("on market purchase called by restore");
            FlurryManager.logEvent("Restore", new Hashtable() { { "Log", "Success: Purchased" } });
            OnPurchaseSucceeded();
            OnRestoreDialog(true);
            boughtNow = false;
        }
    }

    void OnPurchaseSucceeded() {
        SaveManager.SavePurchase();
        SaveManager.MaxHeart();
        // The purchased sprite swaps in half a second later, and ChangePurchaseUI needs a NoAd on
        // this same object.
        Invoke("ChangePurchaseUI", 0.5f);
        // Both lookups expect a WindowGroup and an AlertText in the scene, or these lines throw.
        FindObjectOfType<WindowGroup>().CloseWindow();
        FindObjectOfType<AlertText>().ShowAlertText();
    }

    void ChangePurchaseUI() {
        if (noAd == null) {
            noAd = GetComponent<NoAd>();
        }
        noAd.ShowPurchasedSprite();
    }

    void OnPurchaseDialog() {
        Dialog.instance.SetTitleText("");
        Dialog.instance.SetTextAnchor(50, -50, 0, -20);
        Dialog.instance.SetRect(600, 280);
        string text = GameUtil.GetLocalizedText(GameUtil.TextId.COMPLETE_PURCHASE);
        Dialog.instance.Open(text, "");
    }

    public void OnRestoreTransactionsFinished(bool success) {
        if (success) {
            UnityEngine.Debug.Log("restore successed");
            FlurryManager.logEvent("Restore", new Hashtable() { { "Log", "Succeeded" } });
            // Grants the purchase only if it is not saved yet and the store holds at least one;
            // otherwise a successful restore changes nothing and shows no dialog.
            PurchasableVirtualItem currency = (PurchasableVirtualItem) StoreInfo.GetItemByItemId("no_ads");
            int balance = VirtualGoodsStorage.GetBalance(currency);
            if (!SaveManager.purchased && balance >= 1) {
                FlurryManager.logEvent("Restore", new Hashtable() { { "Log", "Success: Purchased" } });
                OnPurchaseSucceeded();
                OnRestoreDialog(true);
            }
        }
        else {
            UnityEngine.Debug.Log("restore failed");
            FlurryManager.logEvent("Restore", new Hashtable() { { "Log", "Failed" } });
            // On failure the window closes and a left-aligned error dialog takes its place.
            FindObjectOfType<WindowGroup>().CloseWindow();
            Dialog.instance.SetAlignMent(NGUIText.Alignment.Left);
            Dialog.instance.SetTitleText("");
            Dialog.instance.SetTextAnchor(50, -50, 0, -20);
            Dialog.instance.SetRect(700, 400);
            string text = GameUtil.GetLocalizedText(GameUtil.TextId.RESTORE_ERROR);
            Dialog.instance.Open(text, "");
        }
    }

    void OnRestoreDialog(bool purchased) {
        Dialog.instance.SetTitleText("");
        Dialog.instance.SetTextAnchor(50, -50, 0, -20);
        Dialog.instance.SetRect(600, 280);
        if (purchased) {
            string text = GameUtil.GetLocalizedText(GameUtil.TextId.RESTORE_PURCHASED);
            Dialog.instance.Open(text, "");
        }
        else {
            string text = GameUtil.GetLocalizedText(GameUtil.TextId.RESTORE_NOT_PURCHASED);
            Dialog.instance.Open(text, "");
        }
    }

    public void Restore() {
        try {
            SoomlaStore.RestoreTransactions();
        } catch (Exception e) {
            UnityEngine.Debug.Log("Exception: " + e.Message);
            FlurryManager.logEvent("Restore", new Hashtable() { { "Log", e.Message } });
        }                                
    }
}
