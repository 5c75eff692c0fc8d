/*
 * Drives the main menu scene through typed command lines and checks its visible state, saved
 * progress and printed output. Most tests first set SaveManager fields such as hearts and the
 * playable level and world. They then send menu messages or taps, waiting between steps so that
 * timed transitions finish before labels, sprites and active flags are read. Each test runs on the
 * game that the Play base constructor starts.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    static string Text(string name) { return Get<UILabel>(name).text; }
    static string Sprite(string name) { return Get<UISprite>(name).spriteName; }
    static string Say(GameUtil.TextId id) { return GameUtil.GetLocalizedText(id); }

    /// <summary>
    /// Sets progress to a playable level and world and zeroes completeTutorialLevel; callers pass
    /// matching pairs such as level 9 with world 1.
    /// </summary>
    static void Progress(int level, int world)
    {
        SaveManager.playableLevelId = level;
        SaveManager.playableWorldId = world;
        SaveManager.completeTutorialLevel = 0;
    }

    [Fact]
    public void MenuStart()
    {
        Assert.False(Active("LogoJp"));
        SaveManager.graphicsQualty = 0;
        SaveManager.heart = 3;
        SaveManager.playableLevelId = 7;
        CultureInfo ui = CultureInfo.CurrentUICulture;
        // The UI culture is switched only around the scene load and is restored at once, so the
        // Japanese logo is chosen during loading while later steps keep the original culture.
        CultureInfo.CurrentUICulture = new CultureInfo("ja-JP");
        string o = Run("load MainMenu");
        CultureInfo.CurrentUICulture = ui;
        Assert.True(Active("LogoJp"));
        Assert.Contains("[flurry] Main Menu", o);
        Assert.Contains("Achievements ID=0", o);
        Assert.Equal("low", Text("QualityLabel"));
        // With heart set to 3, the third heart sprite is full and the fourth is empty, so the row
        // shows one full sprite per heart.
        Assert.Equal("heart_full", Sprite("Heart3"));
        Assert.Equal("heart_empty", Sprite("Heart4"));
        AudioSource bgm = Get<AudioSource>("AudioManager");
        Assert.True(bgm.isPlaying && bgm.clip.name == "bgm1");
        Assert.False(Active("Sagittarius") || Host.Named("BackButton").activeSelf || Host.Named("NextButton").activeSelf);
        // The sign-in button is shown exactly when the local user is not authenticated.
        Assert.NotEqual(Social.localUser.authenticated, Active("SignInButton"));
    }

    [Fact]
    public void HomeAndLevelSelect()
    {
        Progress(9, 1);
        Run("send MainMenu GoToLevelSelect", "wait 1");
        Assert.True(Active("Orion") && Active("LevelWindowGroup") && !Active("WindowGroup"));
        Assert.Equal("Orion", Text("StageTitle"));
        // Two OK presses leave the endless-mode flag unset; a third dialog must be confirmed
        // before the main window returns and the flag is set.
        string o = Run("send MainMenu GoToHome", "wait 1", "send Dialog OnOkButton", "send Dialog OnOkButton");
        Assert.False(Active("WindowGroup") || SaveManager.GetGameFlag(SaveManager.GameFlag.EndlessModeOpen));
        o += Run("send Dialog OnOkButton");
        // Splitting on a marker gives one more piece than it has matches, so 4 pieces means three
        // dialog lines across both runs.
        Assert.Equal(4, o.Split("[dialog]").Length);
        Assert.True(Active("WindowGroup") && !Active("Orion") && !Active("DialogWindow"));
        Assert.True(SaveManager.GetGameFlag(SaveManager.GameFlag.EndlessModeOpen));
    }

    [Fact]
    public void BrowseWorlds()
    {
        Progress(13, 2);
        // Next and the first Back are sent with no wait between them, and the net move is one
        // stage back, which must land on Orion.
        Run("send MainMenu GoToLevelSelect", "wait 1", "send MainMenu GoToNextStage",
            "send MainMenu GoToBackStage", "send MainMenu GoToBackStage", "wait 1");
        Assert.Equal("Orion", Text("StageTitle"));
        Run("send MainMenu GoToBackStage", "wait 1", "send MainMenu GoToBackStage", "wait 1");
        Assert.Equal("Sagittarius", Text("StageTitle"));
        // After two more Backs the title reads Sagittarius, and a Next button is offered, so there
        // is a stage after it.
        Assert.True(Active("Sagittarius") && !Active("Orion") && Active("NextButton"));
    }

    [Fact]
    public void StartALevel()
    {
        SaveManager.heart = 2;
        // With two hearts, starting Level1 spends one and sets levelId 0 outside extra mode.
        Run("send MainMenu GoToLevelSelect", "wait 1", "tap Level1", "wait 1");
        Assert.True(GlobalManager.instance.levelId == 0 && !GlobalManager.instance.isExtraMode);
        Progress(29, 5);
        SaveManager.SetGameFlag(SaveManager.GameFlag.ExtraStateOpen);
        Run("load MainMenu", "send MainMenu GoToLevelSelect", "wait 1", "tap Level28", "wait 1");
        Assert.Equal("Stage1", Application.loadedLevelName);
        Assert.True(GlobalManager.instance.levelId == 28 && GlobalManager.instance.isExtraMode);
        // Level27 is the third start with hearts set to 2, so none remain: the scene stays
        // MainMenu and the dialog shows the no-heart text.
        Run("load MainMenu", "send MainMenu GoToLevelSelect", "wait 1", "tap Level27", "wait 1");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal(Say(GameUtil.TextId.NO_HEART), Text("DialogText"));
    }

    [Fact]
    public void ClearProduction()
    {
        Progress(6, 0);
        // The 8-second wait lets the level finish before returning home, and the later one-second
        // steps check the clear animation in order.
        Run("send MainMenu GoToLevelSelect", "wait 1", "tap Level6", "wait 8", "send GameManger GoHome", "wait 2");
        Assert.Equal("Orion", Text("StageTitle"));
        // Level7's particles start one second after the title check, and its button appears a
        // second later; merging these waits would skip the states in between.
        Assert.False(Get<ParticleSystem>("Level7").isPlaying);
        Run("wait 1");
        Assert.True(Get<ParticleSystem>("Level7").isPlaying && !Active("Level7"));
        Run("wait 1");
        Assert.True(Active("Level7"));
        string o = Run("tap Level7", "wait 8", "send GameManger GoHome", "wait 4");
        // Clearing Level7 unlocks Level8 and sets requestedReview, and the review request text is
        // printed in the same run.
        Assert.True(Active("Level8") && SaveManager.requestedReview);
        Assert.Contains(Say(GameUtil.TextId.REVIEW_REQUEST), o);
        // Confirming the review dialog opens a store page, seen as a url line in the output.
        Assert.Contains("[url] https://play.google.com/store/apps/details?id=", Run("send Dialog OnOkButton"));
    }

    [Fact]
    public void ExtraWorld()
    {
        Progress(27, 5);
        Run("send MainMenu GoToLevelSelect", "wait 1");
        // At level 27, world 5, the level window stays hidden while the extra-world dialog is
        // shown.
        Assert.False(Active("LevelWindowGroup"));
        Assert.Equal(Say(GameUtil.TextId.EXTRA_TITLE), Text("DialogTitle"));
        Run("send Dialog OnOkButton", "wait 0.2");
        Assert.True(Active("LevelWindowGroup") && SaveManager.GetGameFlag(SaveManager.GameFlag.ExtraStateOpen));
        // Once the extra flag is set, leaving and re-entering the stage does not show the dialog
        // again.
        Run("send MainMenu GoToBackStage", "wait 1", "send MainMenu GoToNextStage", "wait 1");
        Assert.True(Active("LevelWindowGroup") && !Active("DialogWindow"));
    }

    [Fact]
    public void EndlessModeUnlock()
    {
        Run("send MainMenu OnEndlessClicked");
        Assert.False(Active("WindowGroup"));
        // With default progress the endless window is refused, and the not-open text is shown.
        Assert.Equal(Say(GameUtil.TextId.ENDLESS_NOT_OPEN), Text("DialogText"));
        Run("send Dialog OnOkButton");
        Assert.True(Active("WindowGroup") && !Active("EndlessWindow"));
        // Raising playableLevelId to 9 is enough to open the endless window, without this test
        // setting a flag.
        SaveManager.playableLevelId = 9;
        Run("send MainMenu OnEndlessClicked");
        Assert.True(Active("EndlessWindow"));
        Run("send MainMenu StartRankingMode", "wait 1");
        Assert.Equal("WorldMap", Application.loadedLevelName);
        // Ranking mode loads the WorldMap scene with levelId 1000.
        Assert.Equal(1000, GlobalManager.instance.levelId);
    }

    [Fact]
    public void GraphicsQuality()
    {
        // The label reads low after the first two calls and middle only after the third, and the
        // saved quality for middle is 1.
        Run("send MainMenu ChangeSetting 2");
        Assert.Equal("low", Text("QualityLabel"));
        Run("send MainMenu ChangeSetting 1");
        Assert.Equal("low", Text("QualityLabel"));
        Run("send MainMenu ChangeSetting 2");
        Assert.Equal("middle", Text("QualityLabel"));
        Assert.Equal(1, SaveManager.graphicsQualty);
    }

    [Fact]
    public void Share()
    {
        // The share button click opens the share window, and each share action prints a url line.
        string o = Run("send MainMenu OnShareButtonClicked 0", "send MainMenu ShareTwitter", "send MainMenu ShareFacebook");
        Assert.True(Active("ShareWindow"));
        Assert.Contains("[url] https://twitter.com/intent/tweet?text=", o);
        Assert.Contains("[url] https://www.facebook.com/sharer/", o);
    }

    [Fact]
    public void DebugWindow()
    {
        Progress(12, 2);
        SaveManager.heart = 2;
        Run("load MainMenu", "send WindowGroup OpenWindow 4", "send MainMenu OnDebug_Heart");
        // The heart debug action fills hearts to 5 and closes the debug window opened by
        // OpenWindow 4.
        Assert.Equal(5, SaveManager.heart);
        Assert.Equal("heart_full", Sprite("Heart5"));
        Assert.False(Active("DebugWindow"));
        Run("send MainMenu OnDebug_OpenAll");
        Assert.True(SaveManager.playableLevelId == 29 && SaveManager.playableWorldId == 5);
        // Reset reloads the menu, so the Main Menu log line is printed again, and sets level 1,
        // world 0 and completeTutorialLevel -1.
        string o = Run("send MainMenu OnDebug_Reset", "wait 0.1");
        Assert.Contains("[flurry] Main Menu", o);
        Assert.True(SaveManager.playableLevelId == 1 && SaveManager.playableWorldId == 0 && SaveManager.completeTutorialLevel == -1);
    }

    [Fact]
    public void CharacterJumps()
    {
        Run("send MainMenu OnCharacterClicked");
        // The click is checked through the trigger last set on the character's Animator.
        Assert.Equal("Jump", Get<Animator>("PlayerCharacter").lastTrigger);
    }

    [Fact]
    public void HourlyRefill()
    {
        SaveManager.heart = 1;
        // Two and a half hours since recovery began adds two hearts, so 1 + 2 = 3, and the alert
        // badge is shown.
        SaveManager.recoveryStartTime = DateTime.Now.AddHours(-2.5);
        Run("load MainMenu");
        Assert.Equal(3, SaveManager.heart);
        Assert.True(Sprite("Heart3") == "heart_full" && Sprite("Heart4") == "heart_empty" && Active("AlertBadge"));
        // Thirty hours would add far more, but hearts stop at 5; the 1.1-second wait lets the menu
        // recheck the time without a reload.
        SaveManager.recoveryStartTime = DateTime.Now.AddHours(-30);
        Run("wait 1.1");
        Assert.Equal(5, SaveManager.heart);
        Assert.Equal("heart_full", Sprite("Heart5"));
    }

    [Fact]
    public void NoHearts()
    {
        SaveManager.heart = 0;
        SaveManager.completeTutorialLevel = 0;
        MainMenu menu = Get<MainMenu>("MainMenu");
        Run("send MainMenu GoToLevelSelect", "wait 1", "tap Level1");
        // With no hearts, tapping a level opens a dialog and turns off the menu's updates until
        // the dialog is closed.
        Assert.True(Active("DialogWindow") && !menu.updateEnabled);
        // Confirming plays a rewarded video and refills hearts to 5.
        Assert.Contains("[ad] rewarded video shown", Run("send Dialog OnOkButton", "wait 0.1"));
        Assert.True(SaveManager.heart == 5 && Sprite("Heart1") == "heart_full");
        SaveManager.heart = 0;
        // Cancel and close both turn menu updates back on.
        Run("tap Level1", "send Dialog OnCancelButton");
        Assert.True(menu.updateEnabled);
        Run("tap Level1", "send Dialog OnCloseButton");
        Assert.True(menu.updateEnabled);
        // After the ad service is configured again, confirming shows the unavailable text, and the
        // hearts and scene stay as they were.
        AdColony.Configure("", "");
        Run("tap Level1", "send Dialog OnOkButton");
        Assert.Equal(Say(GameUtil.TextId.ADCOLONY_UNAVAILABLE), Text("DialogText"));
        Assert.True(SaveManager.heart == 5 && Application.loadedLevelName == "MainMenu");
    }

    [Fact]
    public void LevelStartSpendsAHeart()
    {
        SaveManager.completeTutorialLevel = 0;
        SaveManager.heart = 1;
        // Starting a level with one heart spends it, so Retry is refused with the no-heart text,
        // and playCount counts the one play.
        Run("send MainMenu GoToLevelSelect", "wait 1", "tap Level1", "wait 1");
        Assert.Equal(0, SaveManager.heart);
        Run("send GameManger Retry", "wait 1");
        Assert.Equal("No Heart", Text("DialogText"));
        Assert.Equal(1, SaveManager.playCount);
    }
}
