/*
 * Checks purchases, restore, sign-in, achievements, leaderboards and ads by driving the game with
 * command lines and by raising store events directly. Steps are written as one string split on
 * '|', and the Start constant opens level select and plays Level1. Results are read from printed
 * output, the dialog label, the scene name and saved values.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Soomla.Store;
using UnityEngine;
using Xunit;

public class ServiceTests : Play
{
    /// <summary>
    /// Opens level select, starts Level1 and waits two seconds, so each use adds one play.
    /// </summary>
    const string Start = "send MainMenu GoToLevelSelect|wait 1|tap Level1|wait 2";

    static string Run(string lines) { return Run(lines.Split('|')); }
    /// <summary>
    /// Escaping makes the part match literally, so punctuation in localized texts is not read as a
    /// pattern.
    /// </summary>
    static int Count(string text, string part) { return Regex.Matches(text, Regex.Escape(part)).Count; }
    /// <summary>
    /// Returns null when no dialog is open, so a label left over from a closed dialog is never
    /// compared.
    /// </summary>
    static string DialogText() { return Active("DialogWindow") ? Get<UILabel>("DialogText").text : null; }
    static string Text(GameUtil.TextId id) { return GameUtil.GetLocalizedText(id); }

    [Fact]
    public void BuyNoAds()
    {
        // With playCount 6, the next play is the one that would show an interstitial in the other
        // test, so the later run checks that buying no-ads suppresses it.
        SaveManager.playCount = 6;
        SaveManager.heart = 2;
        string o = Run("send WindowGroup OpenWindow 5|send Store PurchaseNoAds|wait 1");
        Assert.Contains("purchase of no_ads started", o);
        Assert.False(SaveManager.purchased);
        // The purchase completes only when the store reports it; this raises that event by hand,
        // which also refills hearts from 2 to 5.
        StoreEvents.OnMarketPurchase(ThisStoreAssets.NO_ADS_LTVG, "", new Dictionary<string, string>());
        Assert.True(SaveManager.purchased);
        Assert.Equal(5, SaveManager.heart);
        Assert.False(Active("PurchaseWindow"));
        Assert.True(Active("AlertTextLabel"));
        Assert.Equal(Text(GameUtil.TextId.COMPLETE_PURCHASE), DialogText());
        Assert.NotEqual("noad_purchased", Get<UISprite>("NoAdSprite").spriteName);
        // The no-ads sprite changes only after the short wait and the confirmed dialog.
        Run("wait 0.6|send Dialog OnOkButton");
        Assert.Equal("noad_purchased", Get<UISprite>("NoAdSprite").spriteName);
        o = Run(Start + "|send GameManger GoHome|wait 0.5");
        Assert.Contains("Premium version does not need to request ad.", o);
        Assert.DoesNotContain("[ad]", o);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void Restore()
    {
        // Restore alone prints no dialog; the failure dialog appears only after the finished event
        // reports false.
        Assert.DoesNotContain("[dialog]", Run("send Store Restore"));
        StoreEvents.OnRestoreTransactionsFinished(false);
        Assert.Equal(Text(GameUtil.TextId.RESTORE_ERROR), DialogText());
        Assert.False(SaveManager.purchased);
        StoreInventory.GiveItem("no_ads", 1);
        string o;
        // The finally takes the granted item back even if a command throws; of the two restores,
        // only one prints the purchased text.
        try { o = Run("send Dialog OnOkButton|send Store Restore|wait 0.5|send Dialog OnOkButton|send Store Restore"); }
        finally { StoreInventory.GiveItem("no_ads", -1); }
        Assert.Equal(1, Count(o, Text(GameUtil.TextId.RESTORE_PURCHASED)));
        Assert.True(SaveManager.purchased);
        Assert.Equal("noad_purchased", Get<UISprite>("NoAdSprite").spriteName);
    }

    [Fact]
    public void SignInAndOut()
    {
        // A temporary save file lets the second Start read the sign-in choice back.
        string save = Path.GetTempFileName();
        Program.Start(save);
        // Sign-out needs just over three seconds before the buttons swap.
        Run("send SocialUtility SignOut|wait 3.1");
        Assert.True(Active("SignInButton") && !Active("SignOutButton"));
        Run("send SocialUtility Authenticate|wait 0.1");
        Assert.True(Social.localUser.authenticated && SaveManager.autoSignIn);
        Assert.True(Active("SignOutButton") && !Active("SignInButton"));
        Run("send SocialUtility SignOut|wait 3.1");
        Assert.True(!Social.localUser.authenticated && Active("SignInButton") && !Active("SignOutButton"));
        // Restarting from the same file signs in again without a request because autoSignIn was
        // saved; the file is deleted only after Start has read it.
        Program.Start(save);
        File.Delete(save);
        Assert.True(Social.localUser.authenticated && Active("SignOutButton") && !Active("SignInButton"));
    }

    [Fact]
    public void ScreensAskToSignIn()
    {
        foreach (string screen in new[] { "ShowLeaderboardUI", "ShowAchievementsUI" })
        {
            // Each screen is requested while signed out, so the call signs in and does not open
            // the screen.
            Run("send SocialUtility SignOut");
            string o = Run("send SocialUtility " + screen);
            Assert.Contains("[play games] signed in", o);
            Assert.DoesNotContain("[play games] leaderboards", o);
            Assert.DoesNotContain("[play games] achievements", o);
        }
    }

    [Fact]
    public void Achievements()
    {
        // Achievement ids are used as PlayerPrefs key prefixes; the _Unlock key records a local
        // unlock and _UnlockRemote one sent to the service.
        const string world0 = "CgkIx7iKm40ZEAIQBg", world1 = "CgkIx7iKm40ZEAIQBw";
        Run("send SocialUtility SignOut");
        SaveManager.playableLevelId = 7;
        string o = Run("load MainMenu|wait 0.1");
        // While signed out, the unlock is kept only locally, and no message is printed.
        Assert.Equal(1, PlayerPrefs.GetInt(world0 + "_Unlock"));
        Assert.Equal(0, PlayerPrefs.GetInt(world0 + "_UnlockRemote"));
        Assert.DoesNotContain("Achievement unlocked", o);
        // Signing in sends the pending unlock.
        Run("send SocialUtility Authenticate");
        Assert.Equal(1, PlayerPrefs.GetInt(world0 + "_UnlockRemote"));
        SaveManager.playableLevelId = 12;
        // Loading the menu twice at level 12 reports the remote unlock and its message once.
        o = Run("load MainMenu|wait 0.1|load MainMenu|wait 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt(world1 + "_UnlockRemote"));
        Assert.Equal(1, Count(o, "Type=Remote"));
        Assert.Equal(1, Count(o, "Achievement unlocked: Orion!"));
        Assert.DoesNotContain("Sagittarius!", o);
    }

    [Fact]
    public void EndlessBestScorePosted()
    {
        SaveManager.playableLevelId = 9;
        SaveManager.endlessModeBestScore = 2;
        // Three stars and a large negative time end the run with a score of 3.
        string end = "|wait 2|send GameManger ChangeStarNum 3|send GameManger AddRemainTime -100";
        string o = Run("send SocialUtility Authenticate|send MainMenu StartRankingMode" + end);
        Assert.Contains("Leaderboard Log=Success: True, Score=3", o);
        Assert.Equal(3, SaveManager.endlessModeBestScore);
        // Retrying with the same score of 3 posts nothing, since it no longer beats the saved
        // best.
        Assert.DoesNotContain("Score=", Run("send GameManger Retry" + end));
    }

    [Fact]
    public void StandaloneCheck()
    {
        string o = Run("load GooglePlayGamesTest|tap PlayGamesTest");
        Assert.Contains("login: True", o);
        // The test scene's button logs in and prints the leaderboards line twice.
        Assert.Equal(2, Count(o, "[play games] leaderboards"));
    }

    [Fact]
    public void InterstitialEverySeventhPlay()
    {
        // Starting from playCount 5, the first play only loads an ad and the second shows the
        // interstitial.
        SaveManager.playCount = 5;
        string o = Run(Start + "|send GameManger GoHome|wait 0.5");
        Assert.Contains("AdLoaded", o);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        o = Run(Start + "|send GameManger GoHome");
        Assert.Contains("[ad] interstitial shown", o);
        // Background music stops while the ad shows and resumes 0.1 seconds later.
        Assert.Equal(-1, Get<AudioManager>("AudioManager").currentBgm);
        Run("wait 0.1");
        Assert.NotEqual(-1, Get<AudioManager>("AudioManager").currentBgm);
        // GoHome without a new play shows no ad.
        Assert.DoesNotContain("[ad]", Run("send GameManger GoHome|wait 0.5"));
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }
}
