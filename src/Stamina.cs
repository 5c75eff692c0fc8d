/*
 * Refills the player's hearts in SaveManager by elapsed hours and shows the count on heart icons.
 * On the main menu UpdateHeart checks once a second. The no-heart dialog calls back into this
 * component by method name, and every ad outcome ends in Heal, which fills the hearts and
 * refreshes the icons, the game-over UI and the alert button.
 */
using UnityEngine;
using System;
using System.Collections;

public class Stamina : MonoBehaviour
{
    public GameObject HeartIcons;
    /// <summary>
    /// Filled once in Start from the HeartIcon components under HeartIcons.
    /// </summary>
    HeartIcon[] HeartIconComponents;
    private MainMenu mainMenu;
    private WindowGroup windowGroup;
    public bool atMainMenu = true;
    public AlertButton alertButton;
    static string noHeartDialogText;

    void Start()
    {
        HeartIconComponents = HeartIcons.GetComponentsInChildren<HeartIcon>();
        if (atMainMenu) {
            UpdateHeart();
            UpdateHeartIcons();
            mainMenu = this.GetComponent<MainMenu>();
            // mainMenu and windowGroup are set only on the main menu, and NoHeartDialog and
            // HealForDebug rely on them.
            windowGroup = mainMenu.windowGroup;
        }
        noHeartDialogText = GameUtil.GetLocalizedText(GameUtil.TextId.NO_HEART);
        Debug.Log(SaveManager.recoveryStartTime);
    }

    void UpdateHeart() {
        if (SaveManager.heart < SaveManager.heartMax) {
            TimeSpan timeDiff = DateTime.Now - SaveManager.recoveryStartTime;
            // Counts whole hours since recoveryStartTime, truncated, so 2.7 hours gives 2 hearts,
            // and one call never adds more than heartMax.
            int cnt = (int) timeDiff.TotalHours;
            if (cnt > 0) {
                int num = Mathf.Min(cnt, SaveManager.heartMax);
                SaveManager.IncreaseHeart(num);
                UpdateHeartIcons();
                alertButton.ShowAlertButton();
            }
        }
        Invoke("UpdateHeart", 1f);
    }

    void UpdateHeartIcons() {
        int heart = SaveManager.heart;
        foreach (HeartIcon icon in HeartIconComponents) {
            // Passes true for icons whose id exceeds the heart count: with 3 hearts, icon 4 gets
            // true and icons 1 to 3 get false.
            icon.SetHeartState(icon.id > heart);
        }
    }

    public void NoHeartDialog() {
        Dialog.instance.SetRect(720, 400);
        Dialog.instance.SetButtonRect(280, 120);
        Dialog.instance.SetButtonText(GameUtil.GetLocalizedText(GameUtil.TextId.WATCH_A_MOVIE_AD), GameUtil.GetLocalizedText(GameUtil.TextId.CANCEL));
        // The two buttons call ShowAd and OpenPurchaseWindow on this object by name.
        Dialog.instance.Open(
            noHeartDialogText,
            this.gameObject, "ShowAd", this.gameObject, "OpenPurchaseWindow"
        );
        // Main menu updates stay off while the dialog is open and come back through either
        // button's handler or through the close button.
        mainMenu.updateEnabled = false;
        Dialog.instance.closeButtonHandler += delegate {
            mainMenu.updateEnabled = true;
        };
    }

    void OpenPurchaseWindow() {
        mainMenu.updateEnabled = true;
    }

    IEnumerator openPurchaseWindow() {
        mainMenu.GoToHome();
        yield return new WaitForSeconds(0.5f);
        windowGroup.OpenWindow(5);
    }

    public void ShowAd() {
        if (atMainMenu) {
            mainMenu.updateEnabled = true;
        }
        // If the ad cannot start, the error dialog is shown and the hearts are still refilled;
        // otherwise OnCompleteShowAd finishes later.
        bool success = AdManager.instance.PlayV4VCAd(OnCompleteShowAd);
        if (!success) {
            AdErrorDialog();
            Heal();
        }
    }

    public void OnCompleteShowAd(bool success) {
        if (success) {
            Heal();
        }
        else {
            AdErrorDialog();
            Heal();
        }
    }

    void AdErrorDialog() {
        Dialog.instance.SetAlignMent(NGUIText.Alignment.Left);
        Dialog.instance.SetTitleText("");
        Dialog.instance.SetTextAnchor(50, -50, 0, -20);
        Dialog.instance.SetRect(700, 400);
        Dialog.instance.Open(GameUtil.GetLocalizedText(GameUtil.TextId.ADCOLONY_UNAVAILABLE), "");
    }

    public void Heal() {
        SaveManager.MaxHeart();
        UpdateHeartIcons();
        GameOverUI gameOverUI = GetComponent<GameOverUI>();
        if (gameOverUI != null) {
            gameOverUI.OnNormal();
        }
        alertButton.ShowAlertButton();
    }

    public void HealForDebug() {
        Heal();
        AudioManager.instance.PlaySE(AudioManager.SeName.BUBL);
        windowGroup.CloseWindow();
    }
}
