/*
 * Keeps one persistent object that runs AdMob banner, interstitial and rewarded video ads on
 * Android, seeds first-run player preferences and pays out video rewards. Awake keeps a single
 * instance alive across scene loads. Start registers the ad unit IDs, subscribes to the plugin
 * callbacks, starts loading both full-screen ads and places a bottom smart banner. The callbacks
 * keep readiness flags and reload ads after they close, fail or leave the app. Callers set the
 * static Coins or _fuel flag before Show_R, so that the reward callback knows whether to add
 * coins, refuel or add time.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using SA.Common.Models;
using SA.Android.App;
using SA.Common.Pattern;
using SA.Android.Utilities;
using SA.Android.Activities;
using SA.Android.Manifest;
using UnityEngine.EventSystems;
public class GoogleMobileAdsDemoScript : MonoBehaviour
{

    /// <summary>
    /// Set by the first Awake to run; any later copy destroys its own GameObject, so Instance
    /// refers to the one that survives.
    /// </summary>
    private static GoogleMobileAdsDemoScript instance;
    public static GoogleMobileAdsDemoScript Instance
    {
        get { return instance; }
    }
   public static bool adscheck ;

    private const string MY_BANNERS_AD_UNIT_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/BANNER_UNIT_ID";

    private const string MY_INTERSTISIALS_AD_UNIT_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/INTERSTITIAL_UNIT_ID";

    private const string MY_REWARDED_VIDEO_AD_UNIT_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/REWARDED_UNIT_ID";

    GoogleMobileAdBanner banner;
    bool IsInterstisialsAdReady = false;

    bool IsRewardedVideoAdReady = false;
    /// <summary>
    /// Starts at 2; Start raises it to 3 when the game starts on a calendar day that differs from
    /// the stored one.
    /// </summary>
    public static int reward = 2;
    public static int TotalXPReward;
    public Canvas TryAgain;
    private bool ShowAddExit = true;
    /// <summary>
    /// Callers set these before a rewarded video to choose the payout; the reward handler checks
    /// Coins first, then _fuel, and clears the flag it used.
    /// </summary>
    public static bool Coins;
    public static bool _fuel;
    void OnEnable()
    {
        // Resets the three session keys each time the component is enabled; OnApplicationQuit
        // resets the same keys on exit.
        PlayerPrefs.SetInt("RateAlert", 0);
        PlayerPrefs.SetInt("OneTimeSound", 0);
        PlayerPrefs.SetInt("GameRunning", 0);
    }
    void Awake()
    {
        // A duplicate returns here, before DontDestroyOnLoad and the first-run setup, so only the
        // surviving instance does either.
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }
        DontDestroyOnLoad(gameObject);
        // GetInt gives 0 for a missing key, so this branch runs on a fresh install. Writing 123456
        // stops it from running again; it grants two maps, two cars, 700 coins, controller 2 and
        // full volume.
        if (PlayerPrefs.GetInt("FirstTime") == 0)
        {
            PlayerPrefs.SetInt("Map_Unlock0", 1);
            PlayerPrefs.SetInt("Map_Unlock1", 1);
            PlayerPrefs.SetInt("Car_0Lock0", 1);
            PlayerPrefs.SetInt("Car_0Lock1", 1);
            PlayerPrefs.SetInt("FirstTime", 123456);
            PlayerPrefs.SetInt("Total_COINS", 700);
            PlayerPrefs.SetInt("Controller", 2);
            PlayerPrefs.SetFloat("SoundVolume", 1f);
        }
       

    }
    void Start()
    {



        IsRewardedVideoAdReady = false;
        // Unit IDs and handlers are set up before the loads further down, so the first loaded
        // callbacks already reach the handlers.
        AndroidAdMob.Client.Init(MY_BANNERS_AD_UNIT_ID);
        AndroidAdMob.Client.SetInterstisialsUnitID(MY_INTERSTISIALS_AD_UNIT_ID);

        AndroidAdMobController.Instance.SetRewardedVideoAdUnitID(MY_REWARDED_VIDEO_AD_UNIT_ID);
        AndroidAdMob.Client.OnInterstitialLoaded += OnInterstisialsLoaded;
        AndroidAdMob.Client.OnInterstitialOpened += OnInterstisialsOpen;
        AndroidAdMob.Client.OnInterstitialClosed += OnInterstisialsClosed;
        AndroidAdMob.Client.OnInterstitialFailedLoading += OnInterstisialsFailedLoading;
        AndroidAdMob.Client.OnInterstitialLeftApplication += OnInterstisialsLeftApplication;
        AndroidAdMobController.Instance.OnRewardedVideoLoaded += this.HandleOnRewardedVideoLoaded;
        AndroidAdMobController.Instance.OnRewardedVideoAdClosed += this.HandleOnRewardedVideoAdClosed;
        AndroidAdMobController.Instance.OnRewardedVideoAdFailedToLoad += this.HandleOnRewardedVideoAdFailedToLoad;
        AndroidAdMobController.Instance.OnRewardedVideoAdLeftApplication += this.HandleOnRewardedVideoAdLeftApplication;
        AndroidAdMobController.Instance.OnRewardedVideoStarted += this.HandleOnRewardedVideoAdStarted;
        AndroidAdMobController.Instance.OnRewarded += this.HandleRewardBasedVideoRewarded;


        LoadRewardedVideoAd();
        LoadInterstitialAd();
        SmartBottom();

        // The date is compared as a culture short-date string. If LastDate holds yesterday's
        // string, reward becomes 3 and today's string is saved.
        DateTime timeToday = DateTime.Today;
        if(PlayerPrefs.GetString("LastDate")!=timeToday.ToString("d"))
        {
            reward = 3;
            PlayerPrefs.SetString("LastDate",timeToday.ToString("d"));
        }
    }

    public void MoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=DALNEMEX+GAMES");
    }

    void Update()
    {
    }

    void OnApplicationQuit()
    {
        PlayerPrefs.SetInt("RateAlert", 0);
        PlayerPrefs.SetInt("OneTimeSound", 0);
        PlayerPrefs.SetInt("GameRunning", 0);
    }
    void StartInterstitialAd()
    {
        AndroidAdMob.Client.StartInterstitialAd();
    }
    void LoadInterstitialAd()
    {
        AndroidAdMob.Client.LoadInterstitialAd();
    }
    public void Show_I()
    {
        // Asks for the next interstitial straight after showing; the closed, failed and
        // left-application callbacks also reload it.
        AndroidAdMob.Client.ShowInterstitialAd();
        LoadInterstitialAd();
    }
    void LoadRewardedVideoAd()
    {
        AndroidAdMobController.Instance.LoadRewardedVideo();
    }
    public void Show_R()
    {
        if (IsRewardedVideoAdReady)
        {
            AndroidAdMobController.Instance.ShowRewardedVideo();
            // The shown video is spent; the new load started right after it sets the ready flag
            // again through the loaded callback.
            IsRewardedVideoAdReady = false;
            LoadRewardedVideoAd();

        }
        else
        {
            // With no video ready, a load is started and the TryAgain canvas is shown; CloseTry
            // hides it again.
            LoadRewardedVideoAd();
            TryAgain.enabled = true;
        }
    }

    public void CloseTry()
    {
        TryAgain.enabled = false;
    }

    // Banner SMART Top
    public void SmartTOP()
    {

        banner = AndroidAdMob.Client.CreateAdBanner(TextAnchor.UpperCenter, GADBannerSize.SMART_BANNER);


    }

    // Banner SMART Bottom
    public void SmartBottom()
    {

        // Each call creates a banner and overwrites the field, so Hide, Show, Refresh and
        // DestroyBanner act only on the latest banner.
        banner = AndroidAdMob.Client.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER);
     
     
    }



    public void HideBannerAds()
    {
        banner.Hide();
    }
    public void ShowBannerAds()
    {
        banner.Show();
    }
    void RefreshBanner()
    {
        banner.Refresh();
    }
    void DestroyBanner()
    {
        // Removes the banner by its id and then clears the field; Hide, Show and Refresh go
        // through that field, so a new banner must be created first.
        AndroidAdMob.Client.DestroyBanner(banner.id);
        banner = null;
    }


    void OnInterstisialsLoaded()
    {
        IsInterstisialsAdReady = true;
    }
    void OnInterstisialsOpen()
    {
        IsInterstisialsAdReady = false;
    }
    void OnInterstisialsClosed()
    {
        LoadInterstitialAd();
    }
    void OnInterstisialsFailedLoading()
    {
        
        LoadInterstitialAd();
    }
    void OnInterstisialsLeftApplication()
    {
        LoadInterstitialAd();
    }

    void HandleOnRewardedVideoAdClosed()
    {
        // The ready flag was cleared in Show_R; the load started there may already have set it
        // again, so closing leaves it.

      }

    void HandleOnRewardedVideoLoaded()
    {
     
        IsRewardedVideoAdReady = true;
    }
    void HandleOnRewardedVideoAdFailedToLoad()
    {
        // A failed load retries at once and marks the video as not ready.
        LoadRewardedVideoAd();
        IsRewardedVideoAdReady = false;
    }
    void HandleOnRewardedVideoAdLeftApplication()
    {
        LoadRewardedVideoAd();
        IsRewardedVideoAdReady = false;
    }
    void HandleOnRewardedVideoAdStarted()
    {
    }
    public void HandleRewardBasedVideoRewarded(object sender, int args)
    {

        // If Coins and _fuel are both true, only Coins pays: 20 coins are added, so 700 becomes
        // 720, and _fuel stays set for a later reward.
        if (Coins)
        {
            PlayerPrefs.SetInt("Total_COINS", PlayerPrefs.GetInt("Total_COINS") + 20);
            Coins = false;
        }
        else if (_fuel)
        {
            // _fuel is cleared only when a PlayArea is found, so with none in the scene it stays
            // set.
            if (FindObjectOfType<PlayArea>())
            {
                FindObjectOfType<PlayArea>().ReFuel();
                _fuel = false;
            }
        }
        else
        {
            if (FindObjectOfType<PlayArea>())
            {
                FindObjectOfType<PlayArea>().TimeRewarded();
            }
        }

        // Clears readiness and requests another video so the next Show_R can find one loaded.
        IsRewardedVideoAdReady = false;
        LoadRewardedVideoAd();
    }
}
