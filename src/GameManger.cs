/*
 * Runs one play session of a level scene. Awake settles the level and mode, deriving them from
 * railIndex when the scene is opened directly. For normal levels it spends a heart; for normal and
 * endless starts it counts the play and requests an interstitial; then it activates only the rail
 * that matches the level. Start binds the timer gauge, star label, music and camera. Update drains
 * remaining time each frame and ends the run through GameOver at zero, while OnGameClear handles
 * success and unlocks progress. GameOver and OnGameClear exclude each other through isGameOver and
 * alreadyGameClear, and the menu, retry and survive methods reset Time.timeScale because pausing
 * sets it to zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameManger : MonoBehaviour
{
    public float Time_Normal = 1.0f;
    public float Time_Quick = 2.0f;
    public float Time_Sonic = 3.0f;
    public float Time_Double = 3.0f;
    public float Time_Miracle = 3.0f;
    public float Time_Spike = 3.0f;
    public float Time_Damage = -6.0f;
    public int Star_Damage = -1;

    const string KEY_HIGH_SCORE = "HighScore";

    static GameManger _instance;

    /// <summary>
    /// Cached lookup; returns null while no GameManger is in the scene.
    /// </summary>
    public static GameManger instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(GameManger)) as GameManger;
            }

            return _instance;
        }
    }


    public PlayerGroup currentPlayerGroup;
    public PlayerCharacter currentPc;

    GameOverUI gameOverUI;

    private List<Enemy> remainEnemy = new List<Enemy>();


    int arrowRemain = 0;

    public float totalTime;
    public float remainTime;
    private UISprite remainTimeGauge;
    private Transform remainTimeClockHand;

    public UIPanel informationUI;

    float distance = 0.0f;


    public Vector3 prePGPosition;

    public Rail[] rails;

    /// <summary>
    /// Read only when the scene is launched directly (levelId of -1) to derive the level;
    /// SetRailIndex can change it before Awake runs.
    /// </summary>
    [SerializeField]
    int railIndex = 0;

    public Rail currentRail;

    public GameObject cameraPivot;

    GameObject guiGroup;
    GameObject infomationUI;

    public UIRoot uiRoot;

    public GameObject clearUI;

    public bool alreadyGameClear = false;

    public int currentStar = 0;
    public UILabel currentStarLabel;

    public bool enableControl = true;
    public bool enableShot = true;

    public bool isSideViewStage = false;

    public bool stopCountTime;


    #region


    void OnLevelWasLoaded(int level)
    {
    }

    #endregion

    public void SetRailIndex(int index)
    {
        railIndex = index;
    }

    /// <summary>
    /// Maps a rail's array index to the level being played, counted from the first level of the
    /// current world. If the world starts at level 20 and levelId is 22, rail 2 matches in normal
    /// mode. In extra mode the world's normal-level count N is subtracted from the index first, so
    /// rail N + 2 matches.
    /// </summary>
    private bool IsCorrectRail(int railId)
    {
        int worldId = GlobalManager.instance.worldId;
        int levelIdInCurrentWorld = GlobalManager.instance.levelId - LevelSetting.GetWorldStartLevelId(worldId);
        if (GlobalManager.instance.isExtraMode) // 엑스트라 모드일때
        {
            return railId - LevelSetting.GetNormalModeLevelCountOfTheWorld(worldId) == levelIdInCurrentWorld;
        }
        return railId == levelIdInCurrentWorld;
    }

    void Awake()
    {
        Handheld.StopActivityIndicator();

        currentPlayerGroup = FindObjectOfType<PlayerGroup>();
        currentPc = FindObjectOfType<PlayerCharacter>();

        int startLevelId = LevelSetting.GetWorldStartLevelId(GlobalManager.instance.worldId);

        // 레벨 아이디가 -1일때는 씬을 바로 실행시킨 것.
        if (GlobalManager.instance.levelId == -1)
        {
            // Derives the level from the serialized rail index. Index 7 or above is an extra level:
            // it runs in the extra world (index 5), whose rails skip its normal levels, as IsCorrectRail expects.
            GlobalManager.instance.levelId = startLevelId + railIndex;
            if (railIndex >= 7)
            {
                GlobalManager.instance.isExtraMode = true;
                GlobalManager.instance.worldId = 5;
                GlobalManager.instance.levelId = LevelSetting.GetWorldStartLevelId(5) + railIndex - LevelSetting.GetNormalModeLevelCountOfTheWorld(5);
            }
        }
        else if (GlobalManager.instance.levelId != LevelSetting.ENDLESS_LEVEL)
        {
            // With no hearts left, the dialog opens and Awake stops here, so the rail selection,
            // timer setup and clear UI below are skipped.
            if (SaveManager.heart <= 0)
            {
                Debug.LogError("No Heart");
                Dialog.instance.Open("No Heart", string.Empty);
                return;
            }
            SaveManager.DecreaseHeart(1);

            // playCount rises on both normal and endless starts; AdManager.canShowInterstitialAd
            // later tests it against multiples of its play-count constant.
            SaveManager.playCount++;

            string eventName = "Game Start";
            Hashtable param = new Hashtable();
            param.Add("Level", GlobalManager.instance.levelId);
            param.Add("Play Count", SaveManager.playCount);
            param.Add("Type", "Normal");

            FlurryManager.logEvent(eventName, param);

            AdManager.instance.RequestInterstitialAd();

            SocialUtility.instance.SetAtMainMenu(false);
        }
        else
        {
            SaveManager.playCount++;

            string eventName = "Endless mode Start";
            Hashtable param = new Hashtable();
            param.Add("Level", GlobalManager.instance.levelId);
            param.Add("Play Count", SaveManager.playCount);
            param.Add("Type", "Normal");

            FlurryManager.logEvent(eventName, param);

            AdManager.instance.RequestInterstitialAd();

            SocialUtility.instance.SetAtMainMenu(false);
        }

        // Two passes: every non-matching rail is deactivated and reverse-initialized first, and
        // only then is the matching rail activated and initialized. Teardown of unused rails
        // therefore finishes before the chosen rail's objects are set up. If no index matches,
        // currentRail keeps its serialized value.
        for (int i = 0; i < rails.Length; i++)
        {
            Rail rail = rails[i];
            LevelObjectsInitialize levelObjectInit = rail.GetComponent<LevelObjectsInitialize>();
            // 현재 레벨에서 사용하지 않는 레일 제거
            if (!IsCorrectRail(i))
            {
                rails[i].gameObject.SetActive(false);

                if (levelObjectInit)
                {
                    levelObjectInit.ReverseInitialize();
                }
            }
        }

        for (int i = 0; i < rails.Length; i++)
        {
            Rail rail = rails[i];
            LevelObjectsInitialize levelObjectInit = rail.GetComponent<LevelObjectsInitialize>();
            // 현재 레벨에서 사용하는 레일 사용
            if (IsCorrectRail(i))
            {
                currentRail = rails[i];
                rails[i].gameObject.SetActive(true);
                if (levelObjectInit)
                {
                    levelObjectInit.Initialize();
                }
            }
        }

        if (GlobalManager.instance.levelId == LevelSetting.ENDLESS_LEVEL)
        {
            isEndlessMode = true;
        }
        else
        {
            isEndlessMode = false;
        }


        if (!isEndlessMode)
        {
            // Normal levels take their time limit from the chosen rail; endless mode keeps the
            // inspector's totalTime.
            remainTime = totalTime = currentRail.totalTime;
        }

        cameraPivot = Camera.main.transform.parent.gameObject;
        

        uiRoot = GameUIRoot.instance.GetComponent<UIRoot>();

        if (!isEndlessMode)
        {
            clearUI = GameClear.instance.gameObject;
            clearUI.SetActive(false);
        }

        
    }

    /// <summary>
    /// remainTotalEnemy counts alongside the list. Registering the same enemy twice counts it
    /// twice, and each successful unregister removes one occurrence.
    /// </summary>
    public void RegisterEnemy(Enemy enemy)
    {
        remainEnemy.Add(enemy);
        remainTotalEnemy++;
    }

    public void UnregisterEnemy(Enemy enemy)
    {
        // An unknown enemy is ignored, so the counter only drops for entries that were actually
        // removed.
        if (!remainEnemy.Contains(enemy))
        {
            MonoBehaviour.print("try to unregister unknown enemy:" + enemy.gameObject.name);
            return;
        }
        remainEnemy.Remove(enemy);
        remainTotalEnemy--;

    }

    // Use this for initialization
    void Start()
    {
        guiGroup = GUIGroup.instance.gameObject;
        infomationUI = InfomationUI.instance.gameObject;

        gameOverUI = GameOverUI.instance;

        remainTimeGauge = InfomationUI.instance.remainTimeGauge;
        remainTimeClockHand = InfomationUI.instance.remainTimeClockHand;

        int levelId = GlobalManager.instance.levelId;

        // World 1 uses BGM track 2; every other world uses track 0.
        if (GlobalManager.instance.worldId == 1)
        {
            AudioManager.instance.PlayBgm(2, 1f, 1f);
        }
        else
        {
            AudioManager.instance.PlayBgm(0, 1f, 1f);
        }

        int atmosphereAudioIdx = LevelSetting.GetEnvironmentAudioIndex(levelId);
        float atmosphereAudioVolume = LevelSetting.GetEnvironmentAudioVolume(levelId);
        if (atmosphereAudioIdx != -1) // -1 : 배경음 없음
        {
            float atmosphereAudioPitch = LevelSetting.GetEnvironmentAudioPitch(levelId);
            AudioManager.instance.PlayEnvironmentSound(atmosphereAudioIdx, atmosphereAudioVolume, atmosphereAudioPitch);
        }

        bool characterDrawMode = LevelSetting.GetCharacterDrawMode(levelId);
        Camera.main.GetComponent<CameraControl>().SetCharacterDrawMode(characterDrawMode);

        Enemy.InitWithHierarchy();
        EffectPanel.instance.Init();

        currentStarLabel = InfomationUI.instance.currentStarLabel;
        currentStar = 0;
        currentStarLabel.text = currentStar.ToString();

        // Seeds cameraPos so that the first cameraDiff computed in Update measures movement since
        // Start, not movement from the origin.
        cameraPos = Camera.main.transform.position;
    }

    public void LoadObj()
    {
        Instantiate(Resources.Load("Cave/CavePrefab"));
    }

    public void StartLoadPrefab()
    {
        StartCoroutine(LoadAsyncObj());

    }

    /// <summary>
    /// Loads the cave prefab without blocking the frame, then instantiates it once the request
    /// completes.
    /// </summary>
    public IEnumerator LoadAsyncObj()
    {
        ResourceRequest request = Resources.LoadAsync("Cave/CavePrefab");
        yield return request;
        AfterLoadAsset((GameObject)request.asset);
    }

    void AfterLoadAsset(GameObject asset)
    {

        Instantiate(asset);
    }


    /// <summary>
    /// Adds a signed offset, capped at totalTime, and calls GameOver once the result reaches zero
    /// or below; calls after game over do nothing. The gauge maps p = remainTime / totalTime to a
    /// fill of 0.5p + 0.25 and the clock hand to 180p − 90 degrees. Full time gives 0.75 and 90°,
    /// half gives 0.5 and 0°, and none gives 0.25 and −90°.
    /// </summary>
    public void AddRemainTime(float offset)
    {
        if(isGameOver)
        {
            return ;
        }
        remainTime += offset;
        if (remainTime > totalTime)
        {
            remainTime = totalTime;
        }
        if (remainTime <=0f)
        {
            GameOver();
        }

        float timePercent = remainTime/totalTime;

        remainTimeGauge.fillAmount = 0.5f * timePercent + 0.25f;

        remainTimeClockHand.localRotation = Quaternion.Euler(Vector3.forward * (180f*timePercent - 90f));
         
        // Reports whole seconds rounded up, so 2.3 s remaining shows as 3.
        InfomationUI.instance.AlertRemain(Mathf.CeilToInt(remainTime));
    }

    /// <summary>
    /// Stars never drop below zero: with 1 star, an offset of -3 leaves 0.
    /// </summary>
    public void ChangeStarNum(int offset)
    {
        currentStar += offset;
        if ( currentStar < 0)
        {
            currentStar = 0;
        }
        
        currentStarLabel.text = currentStar.ToString();
    }

    /// <summary>
    /// The delayed change runs as this component's coroutine, so it is lost if the object is
    /// disabled first. WaitForSeconds uses scaled time, so a pause stretches the delay.
    /// </summary>
    public void ChangeStarNum(int offset, float delay)
    {
        StartCoroutine(_ChangeStarNum(offset,delay));
    }

    IEnumerator _ChangeStarNum(int offset , float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        ChangeStarNum(offset);
    }

    public bool isEndlessMode = false;
    int remainTotalEnemy=0;

    // Update is called once per frame
    void Update()
    {        
        // Time.deltaTime is zero while timeScale is 0, so a pause also freezes the countdown.
        // Endless mode counts down only while at least one registered enemy remains.
        if (!stopCountTime)
        {
            if (!isEndlessMode || remainTotalEnemy > 0)
            {
                AddRemainTime(-Time.deltaTime);
            }
        }

        WaitScript.Wait(currentPlayerGroup.transform.position.z); 



        if (true == isLookingPlayer)
        {
            
            Camera.main.transform.LookAt(currentPc.transform.position);
        }

        // cameraDiff holds the main camera's change in position since the previous frame.
        Vector3 preCameraPos = cameraPos;
        cameraPos = Camera.main.transform.position;
        cameraDiff = cameraPos - preCameraPos;

    }


    public bool isGameOver = false;
    public bool isLookingPlayer = false;

    private int highScore = 0;

    /// <summary>
    /// A second call, or a call after a clear, returns at once. The high score is checked first.
    /// Then controls, music, shots, enemies, scrollers, spawners, movers, the rail and the camera
    /// are stopped before the result UI is chosen: normal levels use gameOverUI.OnNormal, while
    /// endless mode fades the info UI and shows the star ranking.
    /// </summary>
    public void GameOver()
    {
        if (isGameOver)
        {
            return;
        }
        if (alreadyGameClear)
        {
            return;
        }

        CompareToHighScore();

        isGameOver = true;

        currentPc.controlable = false;
        AudioManager.instance.StopBgm();

        if (isEndlessMode)
        {
            AudioManager.instance.PlaySE(17, 0, 1f, 1f);
        }
        else
        {
            AudioManager.instance.PlaySE(14, 0, 1f, 1f);
        }

        

        TweenAlpha ui = guiGroup.AddComponent<TweenAlpha>();
        ui.from = 1.0f;
        ui.to = 0.0f;
        ui.duration = 0.5f;
        ui.ignoreTimeScale = false;

        Shot[] shotArray = FindObjectsOfType<Shot>();
        foreach (Shot s in shotArray)
        {
            s.OnGameOver();
        }

        EnemyShot[] enemyShotArray = FindObjectsOfType<EnemyShot>();
        foreach (EnemyShot s in enemyShotArray)
        {
            s.OnGameOver();
        }

        Enemy[] enemyArray = FindObjectsOfType<Enemy>();
        foreach (Enemy enemy in enemyArray)
        {
            enemy.OnGameOver();
        }



        Scroller[] sArray = FindObjectsOfType<Scroller>();
        foreach (Scroller s in sArray)
        {
            s.Stop();
        }

        Instanciator[] insArray = FindObjectsOfType<Instanciator>();
        foreach (Instanciator ins in insArray)
        {
            ins.Stop();
        }

        MoveBase[] moveBaseArray = FindObjectsOfType<MoveBase>();
        foreach (MoveBase moveBase in moveBaseArray)
        {
            moveBase.BrakeAndStop();
        }


        if (currentRail)
        {
            currentRail.Stop();
        }

        FindObjectOfType<CameraControl>().OnGameOver();

        if (isEndlessMode)
        FindObjectOfType<EndlessModeController>().OnGameOver();

        if (!isEndlessMode)
        {
            gameOverUI.OnNormal();
        }
        else
        {
            FadeOutUI(infomationUI, 0.5f);

            int bestScore = SaveManager.endlessModeBestScore;                    
            // The best score is posted and saved only when this run beats it. With a best of 12, a
            // run of 15 stars posts 15; a run of 12 keeps 12 without posting.
            if (currentStar > bestScore)
            {
                bestScore = currentStar;
                SocialUtility.instance.PostLeaderBoardScore(bestScore, null);
                SaveManager.endlessModeBestScore = bestScore;
            }

            gameOverUI.OnRanking(currentStar, bestScore);
        }

        gameOverUI.gameObject.SetActive(true);
        // Starting at zero alpha keeps the panel hidden during the 0.4 s delay before the fade-in.
        gameOverUI.GetComponent<UIPanel>().alpha = 0f;
        FadeInUI(gameOverUI.gameObject, 0.2f, 0.4f);

        if (currentRail)
        {
            currentRail.Stop();
        }

        currentPc.OnGameOver();
        Camera.main.GetComponent<CameraControl>().OnGameOver();

		string eventName = "Game End";
        Hashtable param = new Hashtable();
        param.Add("Level", GlobalManager.instance.levelId);
        param.Add("Type", "Game Over");

        FlurryManager.logEvent(eventName, param);    

    }

    /// <summary>
    /// Each call adds a new TweenAlpha component to the object rather than reusing one. Because
    /// ignoreTimeScale is false, the fade follows Time.timeScale; FadeInUI works the same way.
    /// </summary>
    public static void FadeOutUI(GameObject ui, float duration, float delay=0)
    {
        TweenAlpha tween = ui.AddComponent<TweenAlpha>();
        tween.from=1.0f;
        tween.to=0.0f;
        tween.duration = duration;
        tween.delay = delay;
        tween.ignoreTimeScale = false;

    }

    public static void FadeInUI(GameObject ui, float duration, float delay=0)
    {
        TweenAlpha tween = ui.AddComponent<TweenAlpha>();
        tween.from=0.0f;
        tween.to=1.0f;
        tween.duration = duration;
        tween.delay = delay;
        tween.ignoreTimeScale = false;

    }

    /// <summary>
    /// The panel is set to zero scale first, so it stays invisible during the delay and then grows
    /// from the from scale to the to scale.
    /// </summary>
    public static void ScaleUI(GameObject resultPanel, float from, float to, float duration, float delay = 0.0f)
    {
        resultPanel.transform.localScale = Vector3.zero;

        TweenScale tween = resultPanel.AddComponent<TweenScale>();
        tween.from = from * Vector3.one;
        tween.to = to * Vector3.one;
        tween.duration = duration;
        tween.delay = delay;
    }

    /// <summary>
    /// Treats a missing saved key as 0 and overwrites the saved value only when currentStar is
    /// higher.
    /// </summary>
    private void CompareToHighScore()
    {
        if (PlayerPrefs.HasKey(KEY_HIGH_SCORE))
        {
            highScore = PlayerPrefs.GetInt(KEY_HIGH_SCORE);
        }
        else
        {
            highScore = 0;
        }

        if (highScore < currentStar)
        {
            PlayerPrefs.SetInt(KEY_HIGH_SCORE, currentStar);
            highScore = currentStar;
        }

    }

    
    /// <summary>
    /// The sound effect plays even when SetPauseState refuses the change after a clear or game
    /// over.
    /// </summary>
    public void TogglePause()
    {
        AudioManager.instance.PlaySE(11, 0, 1f, 1f);
        SetPauseState(!pauseState);
    }

    /// <summary>
    /// Returns early after a clear or game over, and when the requested state is already current,
    /// so repeated calls neither reopen the window nor reset timeScale.
    /// </summary>
    private void SetPauseState(bool pause)
    {
        if (alreadyGameClear || isGameOver) return;

        if (pauseState == pause)
        {
            return;
        }

        pauseState = pause;

        if (pause)
        {
            Time.timeScale = 0.0f;
            currentPc.controlable = false;

            PauseWindow.instance.Open();
            guiGroup.SetActive(false);
        }
        else
        {
            Time.timeScale = 1.0f;
            currentPc.controlable = true;

            PauseWindow.instance.gameObject.SetActive(false);
            guiGroup.SetActive(true);
        }
    }

    bool pauseState =false;

    public GameObject loadingPanel;
    /// <summary>
    /// Moving the app to the background pauses the game. Returning does not resume it; the player
    /// resumes through TogglePause.
    /// </summary>
    public void OnApplicationPause(bool pauseStatus)    
    {
        if (pauseStatus)
        {
            SetPauseState(true);
        }
    }

	public void LoadLevelSelect()
	{
	}

    public void GoSurvive()
    {
        Time.timeScale = 1;
        Application.LoadLevel("Survive");
    }

    public void LookPlayer()
    {
        isLookingPlayer = true; 

        
    }

    /// <summary>
    /// OnGameClear calls this by name through Invoke three seconds after a tutorial clear. levelId
    /// is incremented first, so LoadLevel loads the next level's scene and the logged event name
    /// carries the new id.
    /// </summary>
    public void OnTutorialEnd()
    {
        GlobalManager.instance.levelId++;        
        loadingPanel.SetActive(true);
        
        StartCoroutine(LoadLevel());

        FlurryManager.logEvent("Tutorial" + GlobalManager.instance.levelId + "Complete");
    }

    IEnumerator LoadLevel()
    {
        Handheld.StartActivityIndicator();
        loadingPanel.SetActive(true);
        var tween = loadingPanel.AddComponent<TweenAlpha>();
        tween.from = 0f;
        tween.to = 1f;
        tween.duration = 0.2f;
        tween.ignoreTimeScale = false;
        // WaitForSeconds uses scaled time like the tween, so the scene load starts once the
        // loading panel has faded in.
        yield return new WaitForSeconds(tween.duration);
        var async = Application.LoadLevelAsync(LevelSetting.GetSceneName(GlobalManager.instance.levelId));
        yield return async;
    }

    /// <summary>
    /// Ignored after a game over or an earlier clear. Tutorial levels hand off to OnTutorialEnd;
    /// other levels hide the play UI, show the clear UI, log the result and unlock progress.
    /// </summary>
    public void OnGameClear()
    {
        if (alreadyGameClear)
            return;

        if (isGameOver)
            return;

        alreadyGameClear = true;

        if (LevelSetting.IsTutorialLevel(GlobalManager.instance.levelId))
        {
            MovieTutorial.instance.OnTutorialComplete();
            Invoke("OnTutorialEnd", 3);
            return;
        }


        guiGroup.SetActive(false);
        infomationUI.SetActive(false);

        clearUI.SetActive(true);
        AudioManager.instance.StopBgm();
        AudioManager.instance.StopWindSound();
        AudioManager.instance.PlaySE(5, 0, 1f, 1f);


        int levelId = GlobalManager.instance.levelId;
        string eventName = "Game End";
        Hashtable param = new Hashtable();
        param.Add("Level", levelId);
        param.Add("Type", "Clear");
        FlurryManager.logEvent(eventName, param);        

        // The final level returns before any unlock. Otherwise progress unlocks only when the
        // cleared level is the next one still to open, so replaying an earlier level changes
        // nothing. If that level is also the last of its world, the next world unlocks too; for
        // example, clearing level 9 does so when the next world starts at 10.
        if (levelId == LevelSetting.GetFinalLevel())
        {
            Debug.Log("cleared final level");

            return;
        }
         
        else if(levelId == SaveManager.nextOpenLevel())
        {
            SaveManager.playableLevelId = levelId + 1;
            MainMenu.needClearProduction = true;
            Debug.Log("needClearProduction");
            if (levelId == LevelSetting.GetWorldStartLevelId(GlobalManager.instance.worldId+1) - 1)
            {
                SaveManager.playableWorldId++;
                MainMenu.needGoToNextWorld = true;
                Debug.Log("needGoToNextWorld");
            }
        }
            
    }

    public void GoMainMenu()
    {
        // When an interstitial qualifies, this press only shows the ad and stays in the scene.
        // canShowInterstitialAd returns false on the next press, which then loads the menu. If the
        // ad has not loaded yet, the first press changes nothing on screen.
        if (AdManager.instance.canShowInterstitialAd())
        {
            AdManager.instance.ShowInterstitialAd();
            return;
        }

        
        // timeScale is reset because a pause leaves it at 0, and that value would carry into the
        // next scene.
        Time.timeScale = 1.0f;
        MainMenu.loadedFromAnotherScene = true;
        Application.LoadLevel("MainMenu");
	}

    public void GoLevelSelect()
    {
        Time.timeScale = 1.0f;
        Application.LoadLevel("LevelSelect");

    }

    public void Retry()
    {
        Time.timeScale = 1.0f;
        // Reloads the current scene, so all session state starts over from Awake.
        Application.LoadLevel(Application.loadedLevelName);
    }

    public void GoHome()
    {
        Debug.Log("PlayCount : " + SaveManager.playCount);
        if (AdManager.instance.canShowInterstitialAd())
        {
            AdManager.instance.ShowInterstitialAd();
            return;
        }

        
        Time.timeScale = 1.0f;
        MainMenu.loadedFromAnotherScene = true;
        Application.LoadLevel("MainMenu");
    }

    Vector3 cameraPos;
    public Vector3 cameraDiff;

    /// <summary>
    /// Shows or hides the information panel and the control group together.
    /// </summary>
    public void SetActiveToUI(bool active)
    {
        infomationUI.SetActive(active);
        guiGroup.SetActive(active);

    }

}
