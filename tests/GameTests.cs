/*
 * Runs the demo script against the stub engine and ad plug-in and checks prefs, console output and
 * play-area values. xUnit makes a new instance per test, so the constructor resets static state
 * that would carry over and captures the console. Dispose destroys the scene and the ad
 * controller, so Instance builds a fresh one. Press runs a frame before each button so that
 * earlier loads are answered first.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : IDisposable
{
    readonly GameObject scene = new GameObject();
    readonly StringWriter output = new StringWriter();
    readonly string[] sessionFlags = { "RateAlert", "OneTimeSound", "GameRunning" };

    public GameTests()
    {
        // Clears both the cached dictionary and the file, so each test starts as a first launch.
        PlayerPrefs.DeleteAll();
        GoogleMobileAdsDemoScript.reward = 2;
        GoogleMobileAdsDemoScript.Coins = GoogleMobileAdsDemoScript._fuel = false;
        AndroidAdMobController.Fill = true;
        Console.SetOut(output);
    }

    public void Dispose()
    {
        UnityEngine.Object.Destroy(scene);
        UnityEngine.Object.Destroy(AndroidAdMobController.Instance.gameObject);
    }

    GoogleMobileAdsDemoScript Play()
    {
        var script = scene.AddComponent<GoogleMobileAdsDemoScript>();
        script.TryAgain = scene.AddComponent<Canvas>();
        script.TryAgain.enabled = false;
        MonoBehaviour.Frame();
        return script;
    }

    void Press(string button)
    {
        MonoBehaviour.Frame();
        scene.SendMessage(button);
    }

    /// <summary>
    /// Splitting on the text gives one more piece than there are matches: "x shown y shown" split
    /// on "shown" gives three pieces, so 2.
    /// </summary>
    int Count(string text) => output.ToString().Split(text).Length - 1;

    [Fact]
    public void FirstLaunchWritesDefaultsThatALaterLaunchKeeps()
    {
        // Prefs are empty here, so this first instance is expected to write the defaults inside
        // AddComponent, which runs Awake and OnEnable.
        var first = new GameObject().AddComponent<GoogleMobileAdsDemoScript>();
        var keys = new[] { "Map_Unlock0", "Map_Unlock1", "Car_0Lock0", "Car_0Lock1", "FirstTime", "Total_COINS", "Controller" };
        Assert.Equal(new[] { 1, 1, 1, 1, 123456, 700, 2 }, keys.Select(PlayerPrefs.GetInt));
        PlayerPrefs.SetInt("Total_COINS", 720);
        UnityEngine.Object.Destroy(first.gameObject);
        var later = scene.AddComponent<GoogleMobileAdsDemoScript>();
        Assert.Equal(720, PlayerPrefs.GetInt("Total_COINS"));
        // While later is alive, a further instance is expected to destroy itself, so it converts
        // to false.
        var copy = new GameObject().AddComponent<GoogleMobileAdsDemoScript>();
        Assert.False(copy);
        Assert.Same(later, GoogleMobileAdsDemoScript.Instance);
    }

    [Fact]
    public void SessionFlagsAreClearedOnEnableAndOnQuit()
    {
        Array.ForEach(sessionFlags, flag => PlayerPrefs.SetInt(flag, 1));
        scene.AddComponent<GoogleMobileAdsDemoScript>();
        Assert.All(sessionFlags, flag => Assert.Equal(0, PlayerPrefs.GetInt(flag)));
        Array.ForEach(sessionFlags, flag => PlayerPrefs.SetInt(flag, 1));
        scene.SendMessage("OnApplicationQuit");
        Assert.All(sessionFlags, flag => Assert.Equal(0, PlayerPrefs.GetInt(flag)));
    }

    [Theory]
    [InlineData(-1, 3)]
    [InlineData(0, 2)]
    public void RewardRisesOnTheFirstStartOfADay(int lastDay, int reward)
    {
        // Both dates use the culture's short format, so the strings compare equal. With -1 the
        // last play was yesterday and reward goes from 2 to 3; with 0 it was today and stays 2.
        var today = DateTime.Today.ToString("d");
        PlayerPrefs.SetString("LastDate", DateTime.Today.AddDays(lastDay).ToString("d"));
        Play();
        Assert.Equal(reward, GoogleMobileAdsDemoScript.reward);
        Assert.Equal(today, PlayerPrefs.GetString("LastDate"));
    }

    [Fact]
    public void MoreGamesOpensTheStorePage()
    {
        Play();
        Press("MoreGames");
        Assert.Contains("https://play.google.com/store/apps/developer?id=", output.ToString());
    }

    [Fact]
    public void BannersAreMadeAtTheBottomAndTopAndTheNewestIsHiddenAndShown()
    {
        Play();
        Press("SmartTOP");
        Press("HideBannerAds");
        Press("ShowBannerAds");
        // Banner 1 at the bottom is expected from Play, and SmartTOP makes banner 2, which hide
        // and show act on. Commas become newlines, so the whole output must match, trailing
        // newline included.
        var lines = "banner 1 shown: SMART_BANNER at LowerCenter,banner 2 shown: SMART_BANNER at UpperCenter,banner 2 hidden,banner 2 shown,";
        Assert.Equal(lines.Replace(",", Environment.NewLine), output.ToString());
    }

    [Fact]
    public void FailedInterstitialIsLoadedAgainAndEachShowLoadsTheNext()
    {
        AndroidAdMobController.Fill = false;
        Play();
        // This extra frame lets loads made while Fill is off be answered as failures, so the show
        // below relies on the script loading again.
        MonoBehaviour.Frame();
        AndroidAdMobController.Fill = true;
        Press("Show_I");
        // No frame runs before this second show, so the next interstitial, expected to be
        // requested by the first show, is still unanswered and nothing is shown.
        scene.SendMessage("Show_I");
        Assert.Equal(1, Count("interstitial shown"));
        Press("Show_I");
        Assert.Equal(2, Count("interstitial shown"));
    }

    [Fact]
    public void VideoNotLoadedShowsTryAgainAndAFailedLoadIsTriedAgain()
    {
        AndroidAdMobController.Fill = false;
        var script = Play();
        Press("Show_R");
        Assert.True(script.TryAgain.enabled);
        Press("CloseTry");
        Assert.False(script.TryAgain.enabled);
        AndroidAdMobController.Fill = true;
        Press("Show_R");
        Assert.Equal(1, Count("rewarded video shown"));
    }

    [Fact]
    public void WatchedVideoPaysCoinsBeforeFuelBeforeTime()
    {
        var playArea = scene.AddComponent<PlayArea>();
        playArea.fuel = 0;
        Play();
        // Both rewards are owed, and each video is expected to pay coins, then fuel, then time.
        // 720 is 20 over the first-launch default of 700.
        GoogleMobileAdsDemoScript.Coins = GoogleMobileAdsDemoScript._fuel = true;
        Press("Show_R");
        Assert.Equal(720, PlayerPrefs.GetInt("Total_COINS"));
        Assert.False(GoogleMobileAdsDemoScript.Coins);
        Assert.Equal(0, playArea.fuel);
        Press("Show_R");
        Assert.Equal(playArea.fuelCapacity, playArea.fuel);
        Assert.False(GoogleMobileAdsDemoScript._fuel);
        Press("Show_R");
        Assert.Equal(60 + playArea.rewardTime, playArea.timeLeft);
    }

    [Fact]
    public void FuelStaysOwedWithoutAPlayArea()
    {
        Play();
        GoogleMobileAdsDemoScript._fuel = true;
        Press("Show_R");
        Assert.Equal(1, Count("rewarded video shown"));
        Assert.True(GoogleMobileAdsDemoScript._fuel);
    }
}
