// The scenes, built in code as the editor's saved scenes would hold them: what the scripts look up and what
// their inspector fields point at. Art and sound are blank placeholders.
using System.Linq;
using UnityEngine;

public static class Scenes
{
    /// <summary>The map titles: the constellations of the achievements, then the extra world.</summary>
    public static readonly string[] WorldTitles = { "Sagittarius", "Orion", "Cassiopeia", "Ophiuchus", "Lyra", "Extra" };

    /// <summary>
    /// Pairs each scene name with a builder that creates that scene's objects when the scene is
    /// loaded.
    /// </summary>
    public static void Register()
    {
        Host.RegisterScene("MainMenu", MainMenuScene);
        for (int w = 0; w < 5; w++)
        {
            // The loop variable is copied so that each lambda captures its own world. The lambdas
            // run only when a scene loads, after the loop has ended, so capturing w itself would
            // give every stage the loop's final value of 5.
            int world = w;
            Host.RegisterScene("Stage" + (w + 1), () => Level(world));
        }
        // WorldMap builds world -1, the endless level.
        Host.RegisterScene("WorldMap", () => Level(-1));
        Host.RegisterScene("GooglePlayGamesTest", () =>
        {
            MainCamera(null);
            // The test object stands 5 units in front of the camera, with a collider that a tap
            // ray can hit.
            Make<SphereCollider>("PlayGamesTest", null, new Vector3(0f, 0f, 5f)).gameObject.AddComponent<TestForGooglePlayGameServices>();
        });
    }

    /// <summary>
    /// The parent is set before localPosition, so the position is relative to the parent; a null
    /// parent leaves the object at the root. The active state is applied last.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, Vector3 position = default(Vector3), bool active = true)
    {
        GameObject g = new GameObject(name);
        if (parent) g.transform.parent = parent.transform;
        g.transform.localPosition = position;
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Returns the added component rather than the object, so callers can set its fields directly.
    /// </summary>
    static T Make<T>(string name, GameObject parent = null, Vector3 position = default(Vector3), bool active = true) where T : Component
    {
        return Make(name, parent, position, active).AddComponent<T>();
    }

    /// <summary>
    /// Builds count named clips with nothing in them: Clips("se", 3) gives se0, se1 and se2.
    /// </summary>
    static AudioClip[] Clips(string kind, int count)
    {
        return Enumerable.Range(0, count).Select(i => new AudioClip(kind + i)).ToArray();
    }

    /// <summary>
    /// Makes one child per name, in the order given, all at the parent's origin and all with the
    /// same active state.
    /// </summary>
    static GameObject[] Children(GameObject parent, bool active, params string[] names)
    {
        return names.Select(n => Make(n, parent, Vector3.zero, active)).ToArray();
    }

    /// <summary>The objects every scene holds; the copies in later scenes give way to the first ones.</summary>
    static void Managers()
    {
        Make<AdManager>("AdManager");
        Make<SocialUtility>("SocialUtility");
        AudioManager audio = Make<AudioManager>("AudioManager");
        // Three background tracks, eighteen effect sounds and three ambient clips.
        audio.bgmClips = Clips("bgm", 3);
        audio.seClips = Clips("se", 18);
        audio.environmentClips = Clips("env", 3);

        Dialog dialog = Make<Dialog>("Dialog");
        // The window starts inactive, and every dialog part hangs below it, so hiding the window
        // hides them all.
        GameObject window = dialog.window = Make("DialogWindow", dialog.gameObject, Vector3.zero, false);
        dialog.background = window.AddComponent<UIWidget>();
        dialog.titleLabel = Make<UILabel>("DialogTitle", window);
        dialog.textLabel = Make<UILabel>("DialogText", window);
        dialog.okButton = Make<UIWidget>("DialogOK", window);
        // The OK label is a child of the OK button, not of the window.
        dialog.okLabel = Make<UILabel>("DialogOKLabel", dialog.okButton.gameObject);
        // The cancel button is a plain object rather than a UIWidget, matching the field it fills.
        dialog.cancelButton = Make("DialogCancel", window);
        dialog.cancelLabel = Make<UILabel>("DialogCancelLabel", dialog.cancelButton);
    }

    /// <summary>
    /// The MainCamera tag is what lets Camera.main find this camera; PlayerCharacter casts its tap
    /// rays from Camera.main.
    /// </summary>
    static Camera MainCamera(GameObject parent)
    {
        Camera camera = Make<Camera>("Main Camera", parent);
        camera.tag = "MainCamera";
        return camera;
    }

    static void MainMenuScene()
    {
        Managers();
        // SaveManager and ShareUtility exist only in the main menu, not in the level scenes.
        Make<SaveManager>("SaveManager");
        Make<ShareUtility>("ShareUtility");
        MainCamera(null).transform.eulerAngles = new Vector3(-10f, -30f, 0f);
        Make("Geometry");

        WindowGroup windows = Make<WindowGroup>("WindowGroup");
        // The six windows start hidden, in this order. Index 0, SettingWindow, later receives the
        // graphics-quality label.
        windows.windows = Children(windows.gameObject, false, "SettingWindow", "ShareWindow", "RankingWindow", "EndlessWindow", "DebugWindow", "PurchaseWindow");
        windows.signInButton = Make("SignInButton", windows.gameObject);
        windows.signOutButton = Make("SignOutButton", windows.gameObject);
        // The level-select group starts inactive with no windows of its own. Its labels and
        // buttons are its children, so they appear only when it does.
        WindowGroup levelWindows = Make<WindowGroup>("LevelWindowGroup", null, Vector3.zero, false);
        levelWindows.windows = new GameObject[0];

        MainMenu menu = Make<MainMenu>("MainMenu");
        menu.windowGroup = windows;
        menu.levelWindowGroup = levelWindows;
        menu.character = Make<Animator>("PlayerCharacter", null, new Vector3(-2f, -1f, 5f));
        menu.stageTitleLabel = Make<UILabel>("StageTitle", levelWindows.gameObject);
        menu.extraLabel = Make<UILabel>("ExtraLabel", levelWindows.gameObject);
        menu.homeButton = Make<UIButton>("HomeButton", levelWindows.gameObject);
        menu.backButton = Make<UIButton>("BackButton", levelWindows.gameObject);
        menu.nextButton = Make<UIButton>("NextButton", levelWindows.gameObject);
        // The loading panel starts hidden.
        menu.loadingPanel = Make<UIPanel>("LoadingPanel", null, Vector3.zero, false);
        menu.graphicsQualityLabel = Make<UILabel>("QualityLabel", windows.windows[0]);
        menu.logoJp = Make<UISprite>("LogoJp");
        GameObject header = Make("Header");
        header.AddComponent<UIWidget>();
        menu.tweenAlpha = header.AddComponent<TweenAlpha>();
        // The fade stays disabled until something enables the tween.
        menu.tweenAlpha.enabled = false;

        // Maps stand where the camera looks at the level select (x -22, y 180).
        menu.maps = new GameObject[6];
        for (int w = 0; w < 6; w++)
        {
            // All six maps share one spot, so only the map being shown should be active there.
            CommonWorld map = Make<CommonWorld>(WorldTitles[w], null, new Vector3(0f, 7.5f, -18.5f));
            // A world's levels run from its start id up to the next world's start id, so count is
            // the difference. The last map therefore asks for world 6.
            int start = LevelSetting.GetWorldStartLevelId(w), count = LevelSetting.GetWorldStartLevelId(w + 1) - start;
            map.levelStars = new GameObject[count];
            map.linkLines = new GameObject[count];
            for (int i = 0; i < count; i++)
            {
                // Stars spread evenly from x 9 to x -9 and alternate between y -1 and y 1. With
                // count 5 they sit at x 9, 4.5, 0, -4.5, -9 and y -1, 1, -1, 1, -1. Because 18f*i
                // is a float, the division is not integer division.
                Vector3 at = new Vector3(9f - 18f * i / (count - 1), i % 2 * 2f - 1f, 0f);
                GameObject star = map.levelStars[i] = Make("Level" + (start + i), map.gameObject, at);
                // Each star carries its global level id, a collider of radius 0.8 so taps can hit
                // it, and a particle system.
                star.tag = "LevelSelectStar";
                star.AddComponent<CommonButton>().id = start + i;
                star.AddComponent<SphereCollider>().radius = 0.8f;
                star.AddComponent<ParticleSystem>();
                // Each link line sits at the same spot as its star.
                map.linkLines[i] = Make("Link" + (start + i), map.gameObject, at);
            }
            menu.maps[w] = map.gameObject;
        }

        // Stamina lives on the menu object itself, with hearts numbered 1 to 5 under HeartIcons.
        Stamina stamina = menu.gameObject.AddComponent<Stamina>();
        stamina.HeartIcons = Make("HeartIcons");
        for (int i = 1; i <= 5; i++)
        {
            HeartIcon heart = Make<HeartIcon>("Heart" + i, stamina.HeartIcons);
            heart.id = i;
            heart.gameObject.AddComponent<UISprite>();
        }
        stamina.alertButton = Make<AlertButton>("AlertButton");
        // The badge starts hidden until AlertButton.ShowAlertButton turns it on; the alert text
        // below works the same way.
        stamina.alertButton.badge = Make("AlertBadge", stamina.alertButton.gameObject, Vector3.zero, false);
        AlertText alert = Make<AlertText>("AlertText");
        alert.text = Make("AlertTextLabel", alert.gameObject, Vector3.zero, false);

        ThisStoreScript store = Make<ThisStoreScript>("Store");
        // NoAd sits on the store object and changes the sprite of its child.
        store.gameObject.AddComponent<NoAd>().sprite = Make<UISprite>("NoAdSprite", store.gameObject);
    }

    /// <summary>Stage1..Stage5 for worlds 0-4 (Stage1 also holds the extra rails 7-9 and the tutorial), world -1 the endless map.</summary>
    public static void Level(int world)
    {
        Managers();
        GameObject group = Make("PlayerGroup");
        group.AddComponent<PlayerGroup>();
        // The player sits inside PlayerGroup, tagged Player, with a collider.
        PlayerCharacter pc = Make<PlayerCharacter>("PlayerCharacter", group);
        pc.tag = "Player";
        pc.gameObject.AddComponent<SphereCollider>();
        // The shot prefab must carry Shot, because PlayerCharacter reads GetComponent<Shot>() on
        // every shot it creates.
        pc.shotPrefab = Host.Prefab("Shot");
        pc.shotPrefab.AddComponent<Shot>();
        pc.shotPrefab.AddComponent<SphereCollider>().isTrigger = true;
        // The camera hangs under a pivot at (0, 2, -6) inside the player group. CameraControl
        // toggles the player's Model child.
        Camera camera = MainCamera(Make("CameraPivot", group, new Vector3(0f, 2f, -6f)));
        camera.gameObject.AddComponent<CameraControl>().characterModel = Make("Model", pc.gameObject);

        GameManger gm = Make<GameManger>("GameManger");
        gm.remainTime = gm.totalTime = 60f;
        gm.loadingPanel = Make<UIPanel>("LoadingPanel", null, Vector3.zero, false).gameObject;
        if (world > 0) gm.SetRailIndex(1); // started directly: level 1 (rail 0 would be the tutorial, Stage1 only)
        // World 0 (Stage1) gets 10 rails, world -1 (WorldMap) gets 1, and each other stage gets 5.
        gm.rails = new Rail[world == 0 ? 10 : world < 0 ? 1 : 5];
        for (int i = 0; i < gm.rails.Length; i++)
        {
            Rail rail = gm.rails[i] = Make<Rail>("Rail" + i);
            rail.totalTime = 30f;
            // Each rail runs 60 units along z, from a start point to an end point with a trigger
            // goal on it.
            rail.points = new[] { Make("Rail" + i + "Start", rail.gameObject).transform, Make("Rail" + i + "End", rail.gameObject, new Vector3(0f, 0f, 60f)).transform };
            Goal goal = Make<Goal>("Goal" + i, rail.gameObject, new Vector3(0f, 0f, 60f));
            goal.gameObject.AddComponent<SphereCollider>().isTrigger = true;
            LevelObjectsInitialize init = rail.gameObject.AddComponent<LevelObjectsInitialize>();
            // Each rail activates its own root-level Targets object, which holds one enemy at (2,
            // 1, 40).
            init.activateObjects = new[] { Make("Targets" + i) };
            init.disactivateObjects = new GameObject[0];
            Make<SphereCollider>("Enemy" + i, init.activateObjects[0], new Vector3(2f, 1f, 40f)).gameObject.AddComponent<Enemy>();
        }

        GameObject uiRoot = Make("GameUIRoot");
        uiRoot.AddComponent<GameUIRoot>();
        uiRoot.AddComponent<UIRoot>();
        Make<GUIGroup>("GUIGroup", uiRoot).gameObject.AddComponent<UIPanel>();
        InfomationUI info = Make<InfomationUI>("InfomationUI", uiRoot);
        info.gameObject.AddComponent<UIPanel>();
        info.remainTimeGauge = Make<UISprite>("TimeGauge", info.gameObject);
        info.remainTimeClockHand = Make("ClockHand", info.gameObject).transform;
        info.currentStarLabel = Make<UILabel>("StarLabel", info.gameObject);
        // The alert label starts hidden; InfomationUI.AlertRemain shows it when time runs low.
        info.alertLabel = Make<UILabel>("AlertLabel", info.gameObject, Vector3.zero, false);
        Make<GameClear>("GameClear", uiRoot);
        GameOverUI over = Make<GameOverUI>("GameOverUI", uiRoot);
        over.gameObject.AddComponent<UIPanel>();
        over.normalPanel = Make("NormalPanel", over.gameObject);
        over.rankingPanel = Make("RankingPanel", over.gameObject);
        // The score and best labels sit under the ranking panel, so they show only with it.
        over.scoreLabel = Make<UILabel>("ScoreLabel", over.rankingPanel);
        over.bestLabel = Make<UILabel>("BestLabel", over.rankingPanel);
        Make<PauseWindow>("PauseWindow", uiRoot);
        EffectPanel effects = Make<EffectPanel>("EffectPanel", uiRoot);
        // The damage effect starts active; EffectPanel.Init is what hides it.
        effects.effects = Children(effects.gameObject, true, "DamageEffect");
        Make<LevelOpening>("LevelOpening");
        ObjectPool pool = Make<ObjectPool>("ObjectPool");

        // Only Stage1 builds the tutorial panel prefab, with its three children, and the
        // MovieTutorial message, which stays hidden until the tutorial is complete.
        if (world == 0)
        {
            GameObject panel = Host.Prefab("TutorialPanel");
            Children(panel, true, "TutorialIcon1", "Arrow", "CursorArrow");
            Make<Tutorial>("Tutorial").tutorialPanelPref = panel;
            Make<MovieTutorial>("MovieTutorial", uiRoot).completeMessage = Make("TutorialComplete", uiRoot, Vector3.zero, false);
        }
        if (world < 0)
        {
            // The endless controller at (0, 1, 30) spawns copies of this prefab. The prefab
            // carries both Enemy and a collider, so spawned enemies can be tapped.
            EndlessModeController endless = Make<EndlessModeController>("EndlessModeController", null, new Vector3(0f, 1f, 30f));
            endless.enemyPrefab = Host.Prefab("Enemy");
            endless.enemyPrefab.AddComponent<Enemy>();
            endless.enemyPrefab.AddComponent<SphereCollider>().radius = 1f;
        }

        // The level components, each placed so that it can be seen at work.
        Make<BgObj>("BgObjNear", null, new Vector3(5f, 0f, 100f)).gameObject.AddComponent<Renderer>();
        // The far background object stands at z 3300.
        Make<BgObj>("BgObjFar", null, new Vector3(5f, 0f, 3300f)).gameObject.AddComponent<Renderer>();
        Make<DestroyTimer>("DestroyTimer", null, new Vector3(3f, 0f, 10f)).destroyTime = 5f;
        DestroyTimer spark = Make<DestroyTimer>("PooledSpark", pool.gameObject);
        spark.destroyTime = 2f;
        // The pooled spark is created under the pool and flagged to use it, unlike the plain
        // DestroyTimer above.
        spark.useObjectPool = true;
        FirstInstanciator trees = Make<FirstInstanciator>("FirstInstanciator", null, new Vector3(-5f, 0f, 20f));
        trees.pref = Host.Prefab("Tree");
        // Three trees, spaced 2 units apart along x.
        trees.num = 3;
        trees.offset = new Vector3(2f, 0f, 0f);
        LocalMove firefly = Make<LocalMove>("Firefly", Make("FireflyRoot", null, new Vector3(0f, 3f, 20f)));
        firefly.scales = new Vector3(1f, 0.5f, 0f);
        firefly.rotationEuler = new Vector3(0f, 0f, 30f);
        firefly.randomStart = false;
        Make<LookPlayer>("Signboard", null, new Vector3(-3f, 1f, 15f));
        Make<LookToTarget>("Watcher", null, new Vector3(3f, 1f, 15f));
        SkinnedMeshRenderer mesh = Make<SkinnedMeshRenderer>("SkinnedMesh", null, new Vector3(-4f, 0f, 12f));
        mesh.bones = new[] { Make("Bone1", mesh.gameObject).transform, Make<Scroller>("Bone2", mesh.gameObject, new Vector3(0f, 2f, 0f)).transform };
        // The second bone scrolls upward at 0.5 a second, so the bounds component always has a
        // moving bone.
        mesh.bones[1].GetComponent<Scroller>().speed = new Vector3(0f, 0.5f, 0f);
        mesh.gameObject.AddComponent<MB2_UpdateSkinnedMeshBoundsFromBones>();
        Make<Animation>("StarTexture", null, new Vector3(0f, 4f, 25f)).gameObject.AddComponent<StarTexture>();
        GameObject water = Make("Water", null, new Vector3(0f, -1f, 30f));
        water.AddComponent<PlanarReflection>();
        water.AddComponent<WaterBase>();
        Make<WaterTile>("WaterTile", water);
        GameObject star = Make("StarEffect", null, new Vector3(0f, 2f, 8f));
        star.AddComponent<ParticleSystem>();
        star.AddComponent<StarEffect>();
        Make<UISprite>("StarSprite", star).gameObject.AddComponent<TweenScale>();
        // The cloud drifts along +x at 1 unit per second.
        Make<Scroller>("Cloud", null, new Vector3(-10f, 8f, 40f)).speed = new Vector3(1f, 0f, 0f);
        Instanciator spawner = Make<Instanciator>("BirdSpawner", null, new Vector3(10f, 6f, 50f));
        spawner.prefab = Host.Prefab("Bird");
        // Each spawned bird flies along -x at 2 units per second and carries a 5-second
        // DestroyTimer.
        spawner.prefab.AddComponent<MoveBase>().velocity = new Vector3(-2f, 0f, 0f);
        spawner.prefab.AddComponent<DestroyTimer>().destroyTime = 5f;
        Make<MoveBase>("Boat", null, new Vector3(6f, -1f, 30f)).velocity = new Vector3(0f, 0f, 1f);
        // With no rotation the arrow's forward is +z, so it moves away from the player at 2 units
        // per second.
        Make<EnemyShot>("EnemyArrow", null, new Vector3(0f, 1f, 45f)).speed = 2f;
        Make<WaitScript>("Ambush", null, new Vector3(-2f, 1f, 30f));
    }
}
