/*
 * Keeps one ad controller alive across scenes and drives two ad networks: Google Mobile Ads
 * interstitials and AdColony rewarded videos. Awake keeps the first instance and destroys later
 * copies. Start registers the AdColony callbacks and configures its zone. Game code calls
 * RequestInterstitialAd when a level starts, then canShowInterstitialAd followed by
 * ShowInterstitialAd when leaving one. Every interstitial event and rewarded result is logged
 * through FlurryManager, and background music is stopped while an ad plays and restarted when it
 * ends.
 */
using System;
using System.Collections;
using UnityEngine;
using GoogleMobileAds.Api;

public class AdManager : MonoBehaviour
{
    static AdManager _instance;

    /// <summary>
    /// Looks up the scene object on first access and caches it; returns null while no AdManager
    /// exists in the scene.
    /// </summary>
    public static AdManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(AdManager)) as AdManager;
            }

            return _instance;
        }
    }

    /// <summary>
    /// Interstitials are offered only when the play count is a multiple of this value, such as 7,
    /// 14 or 21 (see canShowInterstitialAd).
    /// </summary>
    public const int PLAY_COUNT_FOR_INTERSTITIAL_AD = 7;

    public delegate void OnComplete(bool success);
    /// <summary>
    /// Holds the callback from the latest successful PlayV4VCAd call until OnV4VCResult invokes and
    /// clears it.
    /// </summary>
    OnComplete onCompleteFunc;

    InterstitialAd interstitialAd;

    string version = "";
    string appId = "";
    string zoneId = "";

    static GameObject obj;

    // Use this for initialization
    void Awake()
    {
        // The first AdManager to wake is kept across scene loads through the static obj. Any later
        // copy, such as the one in a reloaded scene, destroys itself, so only one set of ad
        // handlers stays registered.
        if (!obj)
        {
            obj = gameObject;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            if (gameObject != obj)
            {
                Destroy(gameObject);
                return;
            }
        }
      
    }

    void Start()
    {
        InitializeAdColony();
        LoadVideo();
    }

    // Update is called once per frame
    void Update()
    {

    }

    #region Interstitial Ad
    private string GetAndroidInterstitialId()
    {
        return "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID";
    }

    private string GetIOSInterstitialId()
    {
        return "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID";
    }

    void SetUpEventHandler()
    {
        // Called when an ad request has successfully loaded.
        interstitialAd.AdLoaded += HandleAdLoaded;
        // Called when an ad request failed to load.
        interstitialAd.AdFailedToLoad += HandleAdFailedToLoad;
        // Called when an ad is shown.
        interstitialAd.AdOpened += HandleAdOpened;
        // Called when the ad is closing.
        interstitialAd.AdClosing += HandleAdClosing;
        // Called when the ad is closed.
        interstitialAd.AdClosed += HandleAdClosed;
        // Called when the ad click caused the user to leave the application.
        interstitialAd.AdLeftApplication += HandleAdLeftApplication;
    }

    public void RequestInterstitialAd()
    {
        if (SaveManager.purchased)
        {
            Debug.Log("Premium version does not need to request ad.");
            return;
        }

        // Disposes of the earlier ad before the field is overwritten, because each call builds a
        // new ad with its own handlers.
        if (interstitialAd != null)
        {
            interstitialAd.Destroy();
        }

        string adUnitId = GetAndroidInterstitialId();
        interstitialAd = new InterstitialAd(adUnitId);

        // Handlers are attached before LoadAd so that this request's AdLoaded or AdFailedToLoad
        // event reaches them.
        SetUpEventHandler();

        AdRequest request = new AdRequest.Builder().Build();

        interstitialAd.LoadAd(request);

    }
    public void HandleAdLoaded(object sender, EventArgs args)
    {
        Hashtable param = new Hashtable();
        param.Add("Type", "AdLoaded");
        param.Add("Log", args.ToString());
        FlurryManager.logEvent("InterstitialAd", param);

    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("Interstitial Failed to load: " + args.Message);
        Hashtable param = new Hashtable();
        param.Add("Type", "AdFailedToLoad");
        param.Add("Log", "Interstitial Failed to load: " + args.Message);
        FlurryManager.logEvent("InterstitialAd", param);
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {                
        Hashtable param = new Hashtable();
        param.Add("Type", "AdOpened");
        param.Add("Log", args.ToString());
        FlurryManager.logEvent("InterstitialAd", param);
    }

    public void HandleAdClosing(object sender, EventArgs args)
    {
        Hashtable param = new Hashtable();
        param.Add("Type", "AdClosing");
        param.Add("Log", args.ToString());
        FlurryManager.logEvent("InterstitialAd", param);
    }

    /// <summary>
    /// Restarts the music that ShowInterstitialAd stopped.
    /// </summary>
    public void HandleAdClosed(object sender, EventArgs args)
    {
        AudioManager.instance.RestartBgm();
        Hashtable param = new Hashtable();
        param.Add("Type", "AdClosed");
        param.Add("Log", args.ToString());
        FlurryManager.logEvent("InterstitialAd", param);
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        Hashtable param = new Hashtable();
        param.Add("Type", "AdLeftApplication");
        param.Add("Log", args.ToString());
        FlurryManager.logEvent("InterstitialAd", param);
    }

    public void ShowInterstitialAd()
    {
        if (SaveManager.purchased)
        {
            Debug.Log("Purchased");
            return;
        }
        // If the request from RequestInterstitialAd is still loading or has failed, the method
        // returns without showing an ad this time.
        if (!interstitialAd.IsLoaded())
        {
            print("interstitial ad has not been loaded");
            return;
        }

        interstitialAd.Show();

        AudioManager.instance.StopBgm();
    }

    /// <summary>
    /// On a qualifying play count the result alternates. The first call returns true and sets
    /// showedInterstitialAd; the next call returns false and clears it. With playCount 14,
    /// GoMainMenu's first press shows the ad and stays in the scene, and a second press gets false
    /// and leaves. With playCount 15, 15 % 7 is 1, so the method returns false at once.
    /// </summary>
    public bool canShowInterstitialAd()
    {
        if (SaveManager.purchased)
        {
            Debug.Log("Purchased");
            return false;
        }
        if (SaveManager.playCount % PLAY_COUNT_FOR_INTERSTITIAL_AD != 0)
        {
            print("play count is not adequate for showing interstitial ad");
            return false;
        }

        if (!showedInterstitialAd)
        {
            showedInterstitialAd = true;
            return true;
        }
        else
        {
            print("interstitial ad has been showed");
            showedInterstitialAd = false;
            return false;
        }
    }

    bool showedInterstitialAd = false;
    #endregion

    #region Reward Based Ad - AdColony
    /// <summary>
    /// The delegates are assigned rather than added, so these are the only handlers that receive
    /// AdColony callbacks.
    /// </summary>
    private void InitializeAdColony()
    {
        AdColony.OnVideoFinished = OnVideoFinished;
        AdColony.OnV4VCResult = OnV4VCResult;
    }

    /// <summary>
    /// Configures AdColony with the Android zone. PlayV4VCAd calls this again after each video it
    /// shows.
    /// </summary>
    private void LoadVideo()
    {
        ConfigureForAndroid();
        print("ConfigureForAndroid");

    }

    private void ConfigureForAndroid()
    {
        version = "1.0";
        appId = "YOUR_ANDROID_ADCOLONY_APP_ID";
        zoneId = "YOUR_ANDROID_ADCOLONY_ZONE_ID";

        AdColony.Configure(version, appId, new string[] { zoneId });
    }




    private void ConfigureForIOS()
    {
        version = "1.0";
        appId = "YOUR_IOS_ADCOLONY_APP_ID";
        zoneId = "YOUR_IOS_ADCOLONY_ZONE_ID";

        AdColony.Configure(version, appId, new string[] { zoneId });
    }

    private void ConfigureSample()
    {
        version = "1.0";
        appId = "YOUR_SAMPLE_ADCOLONY_APP_ID";
        zoneId = "YOUR_SAMPLE_ADCOLONY_ZONE_ID";
        AdColony.Configure(version, appId, new string[] { zoneId });
    }

    /// <summary>
    /// If the configured zone has no video ready, the method logs this and returns false, and any
    /// earlier callback stays untouched. Otherwise it stops music, shows the video, reconfigures
    /// AdColony and stores the callback. A true result only means the video started, not that a
    /// reward was granted.
    /// </summary>
    public bool PlayV4VCAd(OnComplete callback)
    {

        if (AdColony.IsV4VCAvailable(zoneId))
        {
            Debug.Log("Play AdColony Video");
            AudioManager.instance.StopBgm();
            AdColony.ShowV4VC(false, zoneId);
        }
        else
        {

            Debug.Log("Video Not Available");
            Hashtable param = new Hashtable();
            param.Add("Log", "Video Not Available");
            FlurryManager.logEvent("AdColony", param);
            return false;
        }

        LoadVideo();

        onCompleteFunc = callback;
        return true;
    }

    /// <summary>
    /// Restarts the music stopped in PlayV4VCAd; the reward outcome arrives separately through
    /// OnV4VCResult.
    /// </summary>
    private void OnVideoFinished(bool ad_was_shown)
    {
        Debug.Log("On Video Finished");
        AudioManager.instance.RestartBgm();
        
    }

    private void OnV4VCResult(bool success, string name, int amount)
    {
        Hashtable param;
        if (success)
        {
            Debug.Log("V4VC SUCCESS: name = " + name + ", amount = " + amount);
            param = new Hashtable();
            param.Add("Log", "V4VC Success: name = " + name + ", amount = " + amount);
            FlurryManager.logEvent("AdColony", param);
        }
        else
        {
            Debug.LogWarning("V4VC FAILED!");
            param = new Hashtable();
            param.Add("Log", "V4VC Failed");
            FlurryManager.logEvent("AdColony", param);
        }
        // The callback receives the same success flag that was logged, and it is cleared so a
        // later result cannot call it again.
        if (onCompleteFunc != null)
            onCompleteFunc(success);
        onCompleteFunc = null;
    }
    #endregion
}
