using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

public class SocialUtility : MonoBehaviour {
    private const int ACHIEVEMENT_WORLD_1_CLEAR_LEVEL = 6;
    private const int ACHIEVEMENT_WORLD_2_CLEAR_LEVEL = 11;
    private const int ACHIEVEMENT_WORLD_3_CLEAR_LEVEL = 16;
    private const int ACHIEVEMENT_WORLD_4_CLEAR_LEVEL = 21;
    private const int ACHIEVEMENT_WORLD_5_CLEAR_LEVEL = 26;
    private const int ACHIEVEMENT_MEDAL_COUNT = 90;

    private const int ACHIEVEMENT_TYPE_LEVEL = 1;
    private const int ACHIEVEMENT_TYPE_MEDAL = 2;

    private static SocialUtility _instance;
    public static SocialUtility instance {
        get {
            if (_instance == null) {
                _instance = FindObjectOfType<SocialUtility>();
            }
            return _instance;
        }
    }
    
    private bool authenticated = false;
    private bool triedAuth = false;
    private bool active = false;

    public struct Achievement {
        public string key;
        public int progress;
        public int norma;
        public bool unlocked;
        public bool unlockedRemote;
        public int type;
        public void SetUp(string _androidKey, string _iOSKey, int _norma, int _type) {
#if UNITY_ANDROID
            key = _androidKey;
#elif UNITY_IPHONE
            key = _iOSKey;
#endif
            progress = PlayerPrefs.GetInt(key, 0);
            norma = _norma;
            int localValue = PlayerPrefs.GetInt(key + "_Unlock", 0);
            unlocked = localValue == 1;
            int remoteValue = PlayerPrefs.GetInt(key + "_UnlockRemote", 0);
            unlockedRemote = remoteValue == 1;

            type = _type;
        }

        public void Save(int _progress) {
            progress = _progress;
            PlayerPrefs.SetInt(key, progress);
        }
    }

    public delegate void onComplete(bool success);

    private WindowGroup windowGroup;
    private bool atMainMenu = true;
    Achievement[] achievements = new Achievement[6];
    List<string> leaderBoardKeys = new List<string>();


    public bool IsAuthenticated() {
        return authenticated;
    }

    public bool TriedAuth() {
        return triedAuth;
    }

    public bool IsActive() {
        return active;
    }

    public void SetAtMainMenu(bool _atMainMenu) {
        atMainMenu = _atMainMenu;
    }

    void DebugText( string str ) {
        UnityEngine.Debug.Log( str );
    }

    void Awake() {
        if ( !_instance ) {
            _instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else {
            if (this.gameObject != _instance.gameObject) {
                Destroy(this.gameObject);
                UnityEngine.Debug.Log("destroy");
                return;
            }
        }
        ActivateGooglePlayServices();
    }

    void ActivateGooglePlayServices() {
        UnityEngine.Debug.Log("ActivateGooglePlayServices");
        if ( active ) {
            UnityEngine.Debug.Log("already activated");
            return;
        }
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();
        active = true;
    }

    public void Authenticate( onComplete callback = null ) {
        UnityEngine.Debug.Log( "Authenticate" );
        if ( !active ) {
            UnityEngine.Debug.Log( "not activated" );
            return;
        }
        if ( Social.localUser.authenticated ) {
            UnityEngine.Debug.Log( "already logged in" );
            authenticated =  true;
            triedAuth = true;
            CheckRemoteAchievementState();
            if ( callback != null ) {
                callback( true );
            }
            return;
        }
        try {
            Social.localUser.Authenticate( ( bool success ) => {
                DebugText( "Auth : " + success );
                if ( success ) {
                    authenticated = true;
                    SaveManager.autoSignIn = true;
                    CheckRemoteAchievementState();
                }
                else {
                    authenticated = false;
                    SaveManager.autoSignIn = false;
                }
                if ( callback != null ) {
                    callback( success );
                }
                triedAuth = true;
                FlurryManager.logEvent("SignIn", new Hashtable() { { "Log", "Success: " + success } });
                if ( windowGroup ) {
                    windowGroup.CheckAuthState(authenticated);
                }

            } );
        }
        catch ( Exception e ) {
            DebugText( "auth error" );
            if ( callback != null ) {
                callback( false );
            }
            authenticated = false;
            SaveManager.autoSignIn = false;
            FlurryManager.logEvent("SignIn", new Hashtable() { { "Log", "Error: " + e.ToString() } });
        }
    }

    public void SignOut() {
        if ( !authenticated ) {
            return;
        }
        ( (PlayGamesPlatform) Social.Active ).SignOut();
        authenticated = false;
        DebugText( "not login" );
    }

    void Start() {
        AutoAuthenticate();

        SetUpLeaderBoard();
        SetUpAchievement();
        CheckUnlockAchievement();
    }

    void AutoAuthenticate() {
        UnityEngine.Debug.Log( "AutoAuthenticate" );
        if ( !active ) {
            UnityEngine.Debug.Log( "not activated" );
            return;
        }
        if ( triedAuth ) {
            UnityEngine.Debug.Log( "authentication has already been tried once" );
            return;
        }
        UnityEngine.Debug.Log( "SaveManager.autoSignIn: " + SaveManager.autoSignIn );
        if ( SaveManager.autoSignIn ) {
            UnityEngine.Debug.Log( "auto sign in" );
            this.Authenticate();
        }
        else {
            UnityEngine.Debug.Log( "auto sign in is not enabled" );
        }
    }

    public void InitAuthState() {
        authenticated = Social.localUser.authenticated;
        if (windowGroup == null) {
            windowGroup = GameObject.Find("WindowGroup").GetComponent<WindowGroup>();
        }
        if (windowGroup) {
            windowGroup.SetAuthState(authenticated);
            windowGroup.SetUpSignInButton();
        }
    }

    public void UpdateAuthState() {
        authenticated = Social.localUser.authenticated;
        if (atMainMenu) {
            if (windowGroup == null) {
                windowGroup = GameObject.Find("WindowGroup").GetComponent<WindowGroup>();
            }
            if (windowGroup) {
                windowGroup.CheckAuthState(authenticated);
            }           
        }   

        Invoke("UpdateAuthState", 3f);
    }

    void SetUpLeaderBoard() {
        SetUpLeaderBoardAbroad();
    }

    void SetUpAchievement() {
        SetUpAchievementAbroad();
    }

    void SetUpLeaderBoardJP() {
        leaderBoardKeys.Add( "CgkIwOOq_7wMEAIQBg" );
    }

    void SetUpLeaderBoardAbroad() {
        leaderBoardKeys.Add( "CgkIx7iKm40ZEAIQAg" );
    }

    void SetUpAchievementJP() {        
        achievements[0].SetUp("CgkIwOOq_7wMEAIQAA", "net.fenvoria.archer.achievements.Sagittarius", ACHIEVEMENT_WORLD_1_CLEAR_LEVEL, ACHIEVEMENT_TYPE_LEVEL);
        achievements[1].SetUp("CgkIwOOq_7wMEAIQAQ", "net.fenvoria.archer.achievements.Orion", ACHIEVEMENT_WORLD_2_CLEAR_LEVEL, ACHIEVEMENT_TYPE_LEVEL);
        achievements[2].SetUp("CgkIwOOq_7wMEAIQAg", "net.fenvoria.archer.achievements.CassioPeia", ACHIEVEMENT_WORLD_3_CLEAR_LEVEL, ACHIEVEMENT_TYPE_LEVEL);
        achievements[3].SetUp("CgkIwOOq_7wMEAIQAw", "net.fenvoria.archer.achievements.Ophiuchus", ACHIEVEMENT_WORLD_4_CLEAR_LEVEL, ACHIEVEMENT_TYPE_LEVEL);
        achievements[4].SetUp("CgkIwOOq_7wMEAIQBA", "net.fenvoria.archer.achievements.Lyra", ACHIEVEMENT_WORLD_5_CLEAR_LEVEL, ACHIEVEMENT_TYPE_LEVEL);
        achievements[5].SetUp("CgkIwOOq_7wMEAIQBQ", "net.fenvoria.archer.achievements.Medal", ACHIEVEMENT_MEDAL_COUNT, ACHIEVEMENT_TYPE_MEDAL);
    }

    void SetUpAchievementAbroad() {        
        achievements[0].SetUp("CgkIx7iKm40ZEAIQBg", "jp.jalsato.archer.achievements.Sagittarius", ACHIEVEMENT_WORLD_1_CLEAR_LEVEL, ACHIEVEMENT_TYPE_LEVEL);
        achievements[1].SetUp("CgkIx7iKm40ZEAIQBw", "jp.jalsato.archer.achievements.Orion", ACHIEVEMENT_WORLD_2_CLEAR_LEVEL, ACHIEVEMENT_TYPE_LEVEL);
        achievements[2].SetUp("CgkIx7iKm40ZEAIQCA", "jp.jalsato.archer.achievements.CassioPeia", ACHIEVEMENT_WORLD_3_CLEAR_LEVEL, ACHIEVEMENT_TYPE_LEVEL);
        achievements[3].SetUp("CgkIx7iKm40ZEAIQCQ", "jp.jalsato.archer.achievements.Ophiuchus", ACHIEVEMENT_WORLD_4_CLEAR_LEVEL, ACHIEVEMENT_TYPE_LEVEL);
        achievements[4].SetUp("CgkIx7iKm40ZEAIQCg", "jp.jalsato.archer.achievements.Lyra", ACHIEVEMENT_WORLD_5_CLEAR_LEVEL, ACHIEVEMENT_TYPE_LEVEL);
        achievements[5].SetUp("CgkIx7iKm40ZEAIQCw", "jp.jalsato.archer.achievements.Medal", ACHIEVEMENT_MEDAL_COUNT, ACHIEVEMENT_TYPE_MEDAL);
    }

    public void ShowLeaderboardUI() {
        if ( !Social.localUser.authenticated ) {
            Authenticate();
            return;
        }

        Social.ShowLeaderboardUI();
        DebugText( "show leaderboard" );
    }

    public void ShowAchievementsUI() {
        if ( !authenticated ) {
            Authenticate( null );
            return;
        }

        Social.ShowAchievementsUI();
        DebugText( "show achievements" );
    }

    public void PostLeaderBoardScore( int score, onComplete callback = null ) {
        if ( !authenticated ) {
            return;
        }

        foreach( string key in leaderBoardKeys ) {
            try {
                Social.ReportScore( score, key, ( bool success ) => {
                    FlurryManager.logEvent("Leaderboard", new Hashtable() { { "Score", score }, { "Log", "Success: " + success } });                        
                    if (callback != null) {
                        callback(success);
                    }
                } );
            }
            catch (Exception e) {
                FlurryManager.logEvent("Leaderboard", new Hashtable() { { "Score", score }, { "Log", "Error: " + e.ToString() } });                        
            }
        }
    }

    public void CheckUnlockAchievement() {
        for ( int i = 0; i < achievements.Length; i++ ) {
            Achievement achievement = achievements[ i ];
            if ( achievement.type == ACHIEVEMENT_TYPE_LEVEL ) {
                if ( !achievement.unlocked && SaveManager.isCleared( achievement.norma ) ) {
                    UnlockAchievement( i );
                    achievements[ i ].unlocked = true;
                    PlayerPrefs.SetInt( achievements[ i ].key + "_Unlock", 1 );
                    if( i != 0 ) {
                        ShareUtility.instance.TweetAchievementDialog( i );
                    }
                }
            }
            else if ( achievement.type == ACHIEVEMENT_TYPE_MEDAL ) {
                if ( !achievement.unlocked ) {
                    if ( achievement.norma <= SaveManager.gainedMedalDict.Sum( x => x.Value ) ) {
                        UnlockAchievement( i );
                        achievements[ i ].unlocked = true;
                        PlayerPrefs.SetInt( achievements[ i ].key + "_Unlock", 1 );
                        ShareUtility.instance.TweetAchievementDialog( i );
                    }
                }
            }
        }
    }

    void UnlockAchievement( int id ) {
        SetAchievementProgress( id, 100 );
        FlurryManager.logEvent("Achievements", new Hashtable() { { "ID", id }, { "Type", "Local" } });
    }

    void SetAchievementProgress( int id, int progress ) {
        if ( id < 0 || achievements.Length <= id ) {
            return;
        }
        string key = achievements[ id ].key;

        achievements[ id ].Save( progress );
        if ( authenticated ) {
            try {
                Social.ReportProgress( key, progress, ( bool success ) => {
                    if ( success ) {
                        DebugText( "achievement progress succeeded" );
                        PlayerPrefs.SetInt( key + "_UnlockRemote", 1 );
                        achievements[ id ].unlockedRemote = true;
                    }
                    else {
                        DebugText( "achievement progress failed" );
                    }
                    FlurryManager.logEvent("Achievements", new Hashtable() { { "ID", id }, { "Type", "Remote" }, { "Log", "Success: " + success } });
                } );
            }
            catch (Exception e) {
                FlurryManager.logEvent("Achievements", new Hashtable() { { "ID", id }, { "Type", "Remote" }, { "Log", "Error: " + e.ToString() } });
            }            
        }
    }

    // 端末内にのみ解除状態が保存されていて、remote側は未解除状態なら解除状態にする
    void CheckRemoteAchievementState() {
        for ( int i = 0; i < achievements.Length; i++ ) {
            Achievement achievement = achievements[ i ];
            if( !achievement.unlockedRemote && achievement.unlocked) {
                UnlockAchievement( i );
            }
        } 
    }
}
