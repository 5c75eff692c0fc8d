using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
    /// <summary>
    /// Read again on every use, so after a scene load it returns whatever GameManger.instance holds
    /// then, not an object from before the load.
    /// </summary>
    static GameManger Gm { get { return GameManger.instance; } }

    /// <summary>Saved progress, then the menu restarted with it.</summary>
    static void Progress(int level, int world = 0)
    {
        // Zeroes the tutorial counter and clears both MainMenu flags, which a level clear can
        // leave set (LevelClear asserts both true), before the menu is reloaded with the level and
        // world given here.
        SaveManager.completeTutorialLevel = 0;
        SaveManager.playableLevelId = level;
        SaveManager.playableWorldId = world;
        MainMenu.needClearProduction = MainMenu.needGoToNextWorld = false;
        Run("load MainMenu", "wait 0.1");
    }

    /// <summary>
    /// Opens level select from the menu and taps the button object named Level plus the number
    /// (Level13 for 13). It returns the text Run produced, which LevelStart searches for the start
    /// message.
    /// </summary>
    static string Start(int level) { return Run("send MainMenu GoToLevelSelect", "wait 1", "tap Level" + level, "wait 1"); }

    /// <summary>
    /// True when the named object's forward axis is within about 0.81 degrees of the direction to
    /// the target, since acos 0.9999 is about 0.0141 rad. If the two positions coincide, normalized
    /// gives zero, the dot is 0 and the result is false.
    /// </summary>
    static bool Faces(string name, Transform target)
    {
        Transform t = Host.Named(name).transform;
        return Vector3.Dot(t.forward, (target.position - t.position).normalized) > 0.9999f;
    }

    [Fact]
    public void LevelStart()
    {
        // Stage2 loaded directly runs as levelId 1 with five hearts.
        Run("load Stage2", "wait 1");
        Assert.Equal(1, GlobalManager.instance.levelId);
        Assert.Equal(5, SaveManager.heart);
        Program.Start(null);
        // Registers a scene that builds level 0 and then selects rail index 8; the assertions
        // below expect that to switch on extra mode and report levelId 28.
        Host.RegisterScene("ExtraStage", () => { Scenes.Level(0); Object.FindObjectOfType<GameManger>().SetRailIndex(8); });
        Run("load ExtraStage", "wait 0.1");
        Assert.True(Active("Rail8") && GlobalManager.instance.isExtraMode);
        Assert.Equal(28, GlobalManager.instance.levelId);
        // World 2, level 13: the start message counts the first play, only the second rail and
        // target set are active, and the level has 30 seconds.
        Progress(13, 2);
        Assert.Contains("Game Start Level=13, Play Count=1", Start(13));
        Assert.True(Active("Rail1") && Active("Targets1"));
        Assert.False(Active("Rail0") || Active("Targets0"));
        Assert.Equal(30f, Gm.totalTime);
        // GetComponents keeps the order the components were attached in, so index 0 and index 2
        // always name the same two AudioSources of AudioManager.
        AudioSource[] a = Host.Named("AudioManager").GetComponents<AudioSource>();
        Assert.Equal("bgm0", a[0].clip.name);
        Assert.True(a[2].isPlaying && a[2].clip.name == "env1");
        Assert.False(Active("Model"));
        Assert.Equal("0", Get<UILabel>("StarLabel").text);
    }

    [Fact]
    public void Countdown()
    {
        Run("load Stage2", "wait 1");
        // f is the fraction of time left after one second of play, so it is below 1.
        float f = Gm.remainTime / Gm.totalTime;
        Assert.True(f < 1f);
        // The gauge maps f from 0..1 onto 0.25..0.75, so f = 0.5 gives a fill of 0.5; the
        // comparison is to four decimal places.
        Assert.Equal(0.5f * f + 0.25f, Get<UISprite>("TimeGauge").fillAmount, 4);
        // The hand turns from -90 degrees at no time left to 90 at full time. Passing the expected
        // angle through Quaternion.Euler(...).eulerAngles wraps it to 0..360 (-90 becomes 270),
        // the same way the hand's local angles are read. Vector3 equality allows a difference
        // below 1e-5.
        Assert.Equal(Quaternion.Euler(0f, 0f, 180f * f - 90f).eulerAngles, Host.Named("ClockHand").transform.localEulerAngles);
        Assert.False(Active("AlertLabel"));
        // Pushing the clock close to zero makes the alert label appear showing 1, and the next
        // second runs the time out into game over.
        Run("send GameManger AddRemainTime -28.5");
        Assert.Equal("1", Get<UILabel>("AlertLabel").text);
        Run("wait 1");
        Assert.True(Gm.isGameOver);
    }

    [Fact]
    public void Stars()
    {
        Run("load Stage2", "send GameManger ChangeStarNum 2");
        Assert.Equal("2", Get<UILabel>("StarLabel").text);
        // Adding -5 to 2 would give -3, but the count reads 0 afterwards, so it does not go below
        // zero. The next call adds 1 after a 1 second delay, which lands between the 0.9 and 1.1
        // second checks.
        Run("send GameManger ChangeStarNum -5");
        Gm.ChangeStarNum(1, 1f);
        Run("wait 0.9");
        Assert.Equal(0, Gm.currentStar);
        Run("wait 0.2");
        Assert.Equal(1, Gm.currentStar);
        // Destroying the star raises the label from 1 to 2 within 0.1 s. The effect stays visible
        // for about a second, then is deactivated and moved back under ObjectPool.
        StarEffect star = Get<StarEffect>("StarEffect");
        star.DestroyStar(1f, 0f);
        Run("wait 0.1");
        Assert.Equal("2", Get<UILabel>("StarLabel").text);
        Assert.True(Active("StarEffect"));
        Run("wait 1");
        Assert.False(Active("StarEffect"));
        Assert.Equal("ObjectPool", star.transform.parent.name);
        // The pooled star's TweenScale is off while the object is inactive and comes back on when
        // the object is reactivated.
        Assert.False(Get<TweenScale>("StarSprite").enabled);
        star.gameObject.SetActive(true);
        Assert.True(Get<TweenScale>("StarSprite").enabled);
    }

    [Fact]
    public void GameOverNormal()
    {
        // Three stars and minus 30 seconds end a normal level: the normal result panel shows, the
        // game UI fades to 0, the rails, clouds, player control and boat stop, and the stars are
        // saved as HighScore.
        Run("load Stage2", "wait 1", "send GameManger ChangeStarNum 3", "send GameManger AddRemainTime -30", "wait 1");
        Assert.True(Active("NormalPanel") && !Active("RankingPanel"));
        Assert.Equal(1f, Get<UIPanel>("GameOverUI").alpha);
        Assert.Equal(0f, Get<UIPanel>("GUIGroup").alpha);
        Assert.True(Get<Rail>("Rail1").stopped && Get<Scroller>("Cloud").stopped && !Gm.currentPc.controlable);
        Assert.Equal(Vector3.zero, Get<MoveBase>("Boat").velocity);
        Assert.Equal(3, PlayerPrefs.GetInt("HighScore"));
        // Six more seconds pass without the level being marked cleared, so a game over is not
        // later turned into a clear.
        Run("wait 6");
        Assert.False(Gm.alreadyGameClear);
    }

    [Fact]
    public void GameOverEndless()
    {
        // A best of 2 is beaten by a score of 5, so both labels and the saved best must read 5.
        SaveManager.endlessModeBestScore = 2;
        Progress(9);
        Run("send MainMenu StartRankingMode", "wait 1", "send GameManger ChangeStarNum 5", "send GameManger AddRemainTime -60", "wait 1");
        Assert.True(Active("RankingPanel") && !Active("NormalPanel"));
        Assert.Equal("5", Get<UILabel>("ScoreLabel").text);
        Assert.Equal("5", Get<UILabel>("BestLabel").text);
        Assert.Equal(5, SaveManager.endlessModeBestScore);
    }

    [Fact]
    public void LevelClear()
    {
        // Clearing level 6 while it is the newest unlocked level unlocks 7, moves to world 1 and
        // sets both menu flags.
        Progress(6);
        Start(6);
        Run("wait 5.5");
        Assert.True(Active("GameClear"));
        Assert.Equal(7, SaveManager.playableLevelId);
        Assert.Equal(1, SaveManager.playableWorldId);
        Assert.True(MainMenu.needClearProduction && MainMenu.needGoToNextWorld);
        // Replaying level 8 while level 9 is already unlocked leaves the unlocked level at 9 and
        // does not set the clear production flag.
        Progress(9, 1);
        Start(8);
        Run("wait 5.5");
        Assert.True(Active("GameClear"));
        Assert.Equal(9, SaveManager.playableLevelId);
        Assert.False(MainMenu.needClearProduction);
        // With the extra stage flag set, clearing level 29 in world 5 logs the final level message
        // and leaves the unlocked level at 29.
        SaveManager.SetGameFlag(SaveManager.GameFlag.ExtraStateOpen);
        Progress(29, 5);
        Start(29);
        Assert.Contains("cleared final level", Run("wait 5.5"));
        Assert.Equal(29, SaveManager.playableLevelId);
    }

    [Fact]
    public void TutorialSteps()
    {
        // Level 1 runs as levelId 0, the tutorial. Each TutorialStep message passes five
        // arguments, and the last one picks the step: 1 shows the first icon, 3 shows the arrows,
        // 4 hides them, and 2 hides the icon and starts the opening move.
        Start(1);
        Assert.Equal(0, GlobalManager.instance.levelId);
        Run("send Tutorial TutorialStep a b c d 1");
        Assert.True(Active("TutorialIcon1"));
        Run("send Tutorial TutorialStep a b c d 3");
        Assert.True(Active("Arrow") && Active("CursorArrow"));
        Run("send Tutorial TutorialStep a b c d 4");
        Assert.False(Active("Arrow") || Active("CursorArrow"));
        Run("send Tutorial TutorialStep a b c d 2");
        Assert.False(Active("TutorialIcon1"));
        Assert.True(LevelOpening.instance.moving);
        // At the end of the tutorial level the tutorial completion shows instead of the normal
        // clear. 3.5 s later the game has moved on to levelId 1 with its first rail active.
        Run("wait 5.5");
        Assert.True(Active("TutorialComplete") && !Active("GameClear"));
        Run("wait 3.5");
        Assert.Equal(1, GlobalManager.instance.levelId);
        Assert.True(Active("Rail1"));
    }

    [Fact]
    public void Pause()
    {
        // While paused, the remaining time stays exactly the same through a one second wait.
        Run("load Stage2", "wait 1", "send GameManger TogglePause");
        float t = Gm.remainTime;
        Run("wait 1");
        Assert.Equal(t, Gm.remainTime);
        Assert.True(Active("PauseWindow") && !Active("GUIGroup"));
        Run("send GameManger TogglePause");
        Assert.True(Time.timeScale == 1f && !Active("PauseWindow") && Active("GUIGroup"));
        // A pause and resume of the run leaves the game paused, with time scale 0 and the pause
        // window open.
        Run("pause", "resume");
        Assert.True(Time.timeScale == 0f && Active("PauseWindow"));
        Run("send GameManger TogglePause", "wait 6", "send GameManger TogglePause");
        Assert.True(Gm.alreadyGameClear && Time.timeScale == 1f);
    }

    [Fact]
    public void Navigation()
    {
        Progress(9, 1);
        Start(8);
        Run("send GameManger Retry", "wait 0.5");
        Assert.Equal(3, SaveManager.heart);
        Assert.Equal("Stage2", Application.loadedLevelName);
        // Retry, GoHome and GoLevelSelect called while paused must each put the time scale back to
        // 1, or the next scene would start with time frozen.
        Run("send GameManger TogglePause", "send GameManger Retry", "wait 0.5");
        Assert.Equal(1f, Time.timeScale);
        Run("send GameManger TogglePause", "send GameManger GoHome", "wait 1");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Active("LevelWindowGroup") && Active("Orion"));
        Run("load Stage2", "send GameManger GoMainMenu", "wait 1");
        Assert.True(Active("LevelWindowGroup") && Active("Orion"));
        Run("load Stage2", "send GameManger TogglePause");
        // No scene is registered under LevelSelect or Survive, so these checks rely on the load
        // attempt being reported in the text Run returns.
        Assert.Contains("no scene named LevelSelect", Run("send GameManger GoLevelSelect", "wait 0.1"));
        Assert.Equal(1f, Time.timeScale);
        Run("load Stage2");
        Assert.Contains("no scene named Survive", Run("send GameManger GoSurvive", "wait 0.1"));
    }

    [Fact]
    public void LookPlayerAndCave()
    {
        Run("load Stage2", "wait 0.1");
        Assert.False(Faces("Main Camera", Gm.currentPc.transform));
        // The camera does not face the player until LookPlayer has had a second to turn it.
        // LoadObj and StartLoadPrefab together then leave two CavePrefab clones.
        Run("send GameManger LookPlayer", "wait 1");
        Assert.True(Faces("Main Camera", Gm.currentPc.transform));
        Run("send GameManger LoadObj", "send GameManger StartLoadPrefab", "wait 0.2");
        Assert.Equal(2, Object.FindObjectsOfType<Transform>().Count(c => c.name == "CavePrefab(Clone)"));
    }

    [Fact]
    public void EndlessModeWaves()
    {
        Progress(9);
        Run("send MainMenu StartRankingMode", "wait 1");
        // Three taps on an enemy, 0.8 s apart, reach wave 2. After OnGameOver the same taps leave
        // no enemy and the clock no longer runs.
        for (int i = 0; i < 3; i++) Run("tap Enemy(Clone)", "wait 0.8");
        Assert.Equal(2, Get<EndlessModeController>("EndlessModeController").wave);
        Run("send EndlessModeController OnGameOver");
        for (int i = 0; i < 3; i++) Run("tap Enemy(Clone)", "wait 0.8");
        Assert.Null(GameObject.Find("Enemy(Clone)"));
        float t = Gm.remainTime;
        Run("wait 1");
        Assert.Equal(t, Gm.remainTime);
    }

    [Fact]
    public void BgObjVisibility()
    {
        Run("load Stage2", "wait 0.1");
        // At load the near object's renderer is off and the far one's is on. After moving them
        // (far to the origin, near to z 3300), both are on within 0.1 s.
        Assert.False(Get<Renderer>("BgObjNear").enabled);
        Assert.True(Get<Renderer>("BgObjFar").enabled);
        Host.Named("BgObjFar").transform.position = Vector3.zero;
        Host.Named("BgObjNear").transform.position = new Vector3(5f, 0f, 3300f);
        Run("wait 0.1");
        Assert.True(Get<Renderer>("BgObjFar").enabled && Get<Renderer>("BgObjNear").enabled);
    }

    [Fact]
    public void DestroyTimerRemoval()
    {
        // The DestroyTimer object is still present at 4.9 s and gone at 5.1 s, so it is removed at
        // about 5 s.
        Run("load Stage2", "wait 4.9");
        Assert.NotNull(Host.Named("DestroyTimer"));
        Run("wait 0.2");
        Assert.Null(Host.Named("DestroyTimer"));
        // A spark taken out of the pool (deactivated, unparented, activated again) deactivates
        // itself within 2.1 s and is put back under ObjectPool.
        GameObject spark = Host.Named("PooledSpark");
        Assert.True(spark.activeSelf);
        spark.SetActive(false);
        spark.transform.parent = null;
        spark.SetActive(true);
        Run("wait 2.1");
        Assert.False(spark.activeSelf);
        Assert.Equal("ObjectPool", spark.transform.parent.name);
    }

    [Fact]
    public void FirstInstanciatorCopies()
    {
        Run("load Stage2", "wait 0.1");
        Transform t = Host.Named("FirstInstanciator").transform;
        // The third child, a clone of Tree, sits at (-1, 0, 20) in world space.
        Assert.Equal(3, t.childCount);
        Assert.Equal(new Vector3(-1f, 0f, 20f), t.GetChild(2).position);
        Assert.Equal("Tree(Clone)", t.GetChild(2).name);
    }

    [Fact]
    public void GoalCollider()
    {
        Run("load Stage2", "wait 5.5");
        // The player's SphereCollider exists at 5.5 s and is removed by 6.5 s, while the player
        // object stays active.
        Assert.NotNull(Get<SphereCollider>("PlayerCharacter"));
        Run("wait 1");
        Assert.Null(Get<SphereCollider>("PlayerCharacter"));
        Assert.True(Active("PlayerCharacter"));
    }

    [Fact]
    public void LocalMoveEllipse()
    {
        Run("load Stage2", "wait 0.1", "send Firefly AddLocalMove");
        // tilt turns 30 degrees about z, so tilt * right is (0.866, 0.5, 0) and the Firefly starts
        // at (0.866, 3.5, 20). The offset at 0.25 is tilt * (0, 0.5, 0) = (-0.25, 0.433, 0). So
        // the start offset is 1 along the tilted x axis, and the offset at 0.25 is 0.5 along the
        // tilted y axis.
        Quaternion tilt = Quaternion.Euler(0f, 0f, 30f);
        Assert.Equal(new Vector3(0f, 3f, 20f) + tilt * Vector3.right, Host.Named("Firefly").transform.position);
        Assert.Equal(tilt * new Vector3(0f, 0.5f, 0f), Get<LocalMove>("Firefly").GetPositionOffset(0.25f));
    }

    [Fact]
    public void LookPlayerAndLookToTarget()
    {
        Run("load Stage2", "wait 1");
        // Within a second of loading, Signboard turns toward the camera and Watcher toward the
        // player, each within the 0.9999 dot limit of Faces.
        Assert.True(Faces("Signboard", Camera.main.transform));
        Assert.True(Faces("Watcher", Gm.currentPc.transform));
    }

    [Fact]
    public void SkinnedMeshBounds()
    {
        Run("load Stage2", "wait 1");
        // The skinned mesh's local bounds grow from a top of 2.5 to 3 during the second second,
        // compared to one decimal place.
        Assert.Equal(2.5f, Get<SkinnedMeshRenderer>("SkinnedMesh").localBounds.max.y, 1);
        Run("wait 1");
        Assert.Equal(3f, Get<SkinnedMeshRenderer>("SkinnedMesh").localBounds.max.y, 1);
    }

    [Fact]
    public void StarTextureDelayedAnimation()
    {
        // InvokeAnimation with 1 starts the animation after a one second delay, seen between the
        // 0.9 and 1.1 s checks.
        Run("load Stage2", "send StarTexture InvokeAnimation 1", "wait 0.9");
        Assert.False(Get<Animation>("StarTexture").isPlaying);
        Run("wait 0.2");
        Assert.True(Get<Animation>("StarTexture").isPlaying);
    }

    [Fact]
    public void WaterTileComponents()
    {
        Run("load Stage2", "wait 0.1");
        // The tile and the Water object are linked both ways: the tile holds Water's
        // PlanarReflection, Water's WaterBase records the tile's transform, and the reflection
        // records the main camera as the last one it handled.
        WaterTile tile = Get<WaterTile>("WaterTile");
        Assert.Equal(Get<PlanarReflection>("Water"), tile.reflection);
        Assert.Equal(tile.transform, Get<WaterBase>("Water").lastTile);
        Assert.Equal(Camera.main, Get<PlanarReflection>("Water").lastCamera);
    }
}
