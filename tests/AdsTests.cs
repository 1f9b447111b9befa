/*
 * Checks the ad manager's behaviour through the lines its ad calls print: the banner shown or
 * hidden on load, the interstitial shown once per showInterstitialDeath calls with its counter
 * kept in PlayerPrefs, rewarded video availability and its reload after a failed load, and the
 * play time and death counts that reset when the app resumes. Ads builds the manager after Events,
 * setting its ids and a threshold of 2 by field name. Seen returns only what was printed since its
 * last call, so an empty string means nothing new happened.
 */
using System.Collections.Generic;
using StandIn;
using UnityEngine;
using Xunit;

public class AdsTests : SceneTest {
    AdsManager Ads() {
        Events();
        return Add<AdsManager>(new GameObject("Ads"), "androidInterstitialId", "inter", "androidRewardedId", "rewarded",
            "showInterstitialDeath", 2, "UnityID_Android", "game", "UnityZoneID", "video");
    }

    [Fact]
    public void Banner() {
        AdsManager ads = Ads();
        UIManager ui = Add<UIManager>(new GameObject("UI"), "pages", new AbstractMenuPage[4]);
        Host.Load();
        // Seen was emptied by the call above, so this second banner line means HandleAdLoaded
        // shows the banner again even while the About Us page is current.
        Assert.Equal("ad: banner unexpected_platform shown\n", Seen());
        ui.currentPageIndex = (int)UIIndex.AboutUs;
        ads.HandleAdLoaded();
        Assert.Equal("ad: banner unexpected_platform shown\n", Seen());
    }

    [Fact]
    public void RemoveAdsHidesTheBannerAndShowsNoInterstitial() {
        // RemoveAds is stored before the manager loads, so load hides the banner, and three
        // interstitial requests neither print anything nor advance AdsCounter.
        PlayerPrefs.SetInt("RemoveAds", 1);
        AdsManager ads = Ads();
        Host.Load();
        Assert.Equal("ad: banner unexpected_platform hidden\n", Seen());
        for (int i = 0; i < 3; i++)
            ads.ShowInterstitial();
        Assert.Equal("", Seen());
        Assert.Equal(0, PlayerPrefs.GetInt("AdsCounter"));
    }

    [Fact]
    public void InterstitialEveryNthCall() {
        AdsManager ads = Ads();
        Host.Load();
        // Drops the banner line printed on load.
        Seen();
        ads.ShowInterstitial();
        ads.ShowInterstitial();
        // With showInterstitialDeath 2, the first two calls only count up to 2; the third shows
        // the ad and resets the counter to 0.
        Assert.Equal(2, PlayerPrefs.GetInt("AdsCounter"));
        Assert.Equal("", Seen());
        ads.ShowInterstitial();
        Assert.Equal("ad: interstitial inter shown\n", Seen());
        Assert.Equal(0, PlayerPrefs.GetInt("AdsCounter"));
        Assert.True(ads.IsInterstitialAvailable);
    }

    [Fact]
    public void RewardedVideo() {
        AdsManager ads = Ads();
        List<bool> played = new List<bool>();
        ads.ShowRewardBasedVideo(played.Add);
        // Before Load no video is ready, so the callback is not called.
        Assert.Empty(played);
        Host.Load();
        Assert.True(ads.IsRewardVideoAvailable);
        ads.ShowRewardBasedVideo(played.Add);
        Assert.Equal(new[] { true }, played);

        ads.HandleRewardBasedVideoFailedToLoad("no fill");
        // At 0.02 s a frame, the field is still null at 19.8 s after the failure and set again by
        // 20.2 s.
        Host.Frame(990);
        Assert.Null(Get<object>(ads, "rewardBasedVideo"));
        Host.Frame(20);
        Assert.NotNull(Get<object>(ads, "rewardBasedVideo"));
    }

    [Fact]
    public void PlayTimeAndDeaths() {
        AdsManager ads = Ads();
        Host.Load();
        // Only the 50 frames between start and end are expected to count: 50 × 0.02 s = 1 s; the
        // frames before and after add nothing.
        Host.Frame(10);
        EventManager.Instance.SendOnGameStarted();
        Host.Frame(50);
        EventManager.Instance.SendOnGameEnded();
        Host.Frame(50);
        Assert.Equal(1f, Get<float>(ads, "currentInterstitialTime"), 3);
        Assert.Equal(1, Get<int>(ads, "currentDeaths"));
        // A resume (pause false) resets both the play time and the death count.
        ads.OnApplicationPause(false);
        Assert.Equal(0f, Get<float>(ads, "currentInterstitialTime"));
        Assert.Equal(0, Get<int>(ads, "currentDeaths"));
    }
}
