// Stand-in for the AdMob plug-in for Android: it reaches no ad network. A load is answered on a
// later frame, filled while its unit ID is set and Fill is on; what is shown is written out. A
// video pays at once and is closed on the next frame.
using System;
using UnityEngine;

namespace SA.Common.Models { }
namespace SA.Common.Pattern { }
namespace SA.Android.App { }
namespace SA.Android.Utilities { }
namespace SA.Android.Activities { }
namespace SA.Android.Manifest { }

public enum GADBannerSize
{
    SMART_BANNER
}

public class GoogleMobileAdBanner
{
    public int id;

    public void Show() => Console.WriteLine($"banner {id} shown");
    public void Hide() => Console.WriteLine($"banner {id} hidden");
    public void Refresh() => Console.WriteLine($"banner {id} refreshed");
}

public static class AndroidAdMob
{
    public static AndroidAdMobController Client => AndroidAdMobController.Instance;
}

public class AndroidAdMobController : MonoBehaviour
{
    public static bool Fill = true;
    static AndroidAdMobController instance;
    public event Action OnInterstitialLoaded, OnInterstitialOpened, OnInterstitialClosed, OnInterstitialFailedLoading, OnInterstitialLeftApplication;
    public event Action OnRewardedVideoLoaded, OnRewardedVideoAdFailedToLoad, OnRewardedVideoAdClosed, OnRewardedVideoAdLeftApplication, OnRewardedVideoStarted;
    public event Action<object, int> OnRewarded;
    string bannersUnitID, interstitialUnitID, rewardedVideoUnitID;
    bool interstitialLoading, interstitialLoaded, showInterstitialOnLoad, rewardedVideoLoading, rewardedVideoLoaded, rewardedVideoClosing;
    int bannerCount;

    public static AndroidAdMobController Instance
    {
        get
        {
            if (!instance)
            {
                instance = new GameObject().AddComponent<AndroidAdMobController>();
            }
            return instance;
        }
    }

    public void Init(string unitID) => bannersUnitID = unitID;
    public void SetInterstisialsUnitID(string unitID) => interstitialUnitID = unitID;
    public void SetRewardedVideoAdUnitID(string unitID) => rewardedVideoUnitID = unitID;
    public void LoadInterstitialAd() => interstitialLoading = true;
    public void LoadRewardedVideo() => rewardedVideoLoading = true;

    public void StartInterstitialAd()
    {
        showInterstitialOnLoad = true;
        LoadInterstitialAd();
    }

    void Update()
    {
        if (interstitialLoading)
        {
            interstitialLoading = false;
            interstitialLoaded = Fill && interstitialUnitID != null;
            (interstitialLoaded ? OnInterstitialLoaded : OnInterstitialFailedLoading)?.Invoke();
            if (interstitialLoaded && showInterstitialOnLoad)
            {
                showInterstitialOnLoad = false;
                ShowInterstitialAd();
            }
        }
        if (rewardedVideoLoading)
        {
            rewardedVideoLoading = false;
            rewardedVideoLoaded = Fill && rewardedVideoUnitID != null;
            (rewardedVideoLoaded ? OnRewardedVideoLoaded : OnRewardedVideoAdFailedToLoad)?.Invoke();
        }
        if (rewardedVideoClosing)
        {
            rewardedVideoClosing = false;
            OnRewardedVideoAdClosed?.Invoke();
        }
    }

    public void ShowInterstitialAd()
    {
        if (interstitialLoaded)
        {
            interstitialLoaded = false;
            Console.WriteLine("interstitial shown");
            OnInterstitialOpened?.Invoke();
            // Opened and Closed fire in the same call here, while a real interstitial closes only
            // when the user dismisses it.
            OnInterstitialClosed?.Invoke();
        }
    }

    public void ShowRewardedVideo()
    {
        if (rewardedVideoLoaded)
        {
            rewardedVideoLoaded = false;
            Console.WriteLine("rewarded video shown");
            OnRewardedVideoStarted?.Invoke();
            OnRewarded?.Invoke(this, 1);
            rewardedVideoClosing = true;
        }
    }

    public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
    {
        var banner = new GoogleMobileAdBanner { id = ++bannerCount };
        Console.WriteLine($"banner {banner.id} shown: {size} at {anchor}");
        return banner;
    }

    /// <summary>
    /// Only writes a line, whereas the plug-in removes the banner from the screen.
    /// </summary>
    public void DestroyBanner(int id) => Console.WriteLine($"banner {id} destroyed");
}
