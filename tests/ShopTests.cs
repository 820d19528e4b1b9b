/*
 * Shop, ad and device-feature tests, mostly on Android boots, reading gems from the "zuanShi"
 * number in game status data. Shop() puts a new IAPController on a new object for each purchase
 * call. The ad and store fakes record what was requested and shown (AdBase.requested,
 * AdBase.shown), let a test choose whether a video is watched (watchToEnd, Advertisement.result)
 * and approve a product with Store.ApproveForTest. A new boot starts at 5 gems, so every amount
 * asserted adds to that.
 */
using System.IO;
using System.Text.RegularExpressions;
using Billing;
using GoogleMobileAds.Api;
using MoreMountains.NiceVibrations;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    static double Gems()
    {
        // A double, so asserted counts compare as numbers.
        return GameStatus.Instance.gameStatusData.GetNumberValue("zuanShi");
    }

    static IAPController Shop()
    {
        return new GameObject("Shop").AddComponent<IAPController>();
    }

    [Fact]
    public void RewardedAdGrantsFiveGemsOnlyWhenWatchedToTheEnd()
    {
        Host.Boot(RuntimePlatform.Android);
        Assert.Equal("ca-app-pub-3940256099942544~3347511713", MobileAds.appId);
        string data = Resources.Load("AD/ADDATA").ToString();
        foreach (string kind in new[] { "_v", "_i", "_b" })
        {
            // For each of the _v, _i and _b kinds, the text after "android<kind>: " on its line in
            // AD/ADDATA must have been requested at boot.
            Assert.Contains(Regex.Match(data, "android" + kind + ": (.*)").Groups[1].Value.Trim(), AdBase.requested);
        }
        PlayerLoop.Step(0.02f);
        RewardBasedVideoAd.Instance.watchToEnd = true;
        Shop().BuyZuanshi0();
        PlayerLoop.Run(0.06f);
        // Still the starting 5 gems; the reward of 5 lands one frame later, giving 10, and
        // GetZuanShi shows the amount granted.
        Assert.Equal(5, Gems());
        PlayerLoop.Step(0.02f);
        Assert.Equal(10, Gems());
        Assert.Equal("5", Host.Screen("GetZuanShi").GetComponentInChildren<Text>().text);

        RewardBasedVideoAd.Instance.watchToEnd = false;
        PlayerLoop.Step(0.02f);
        Shop().BuyZuanshi0();
        PlayerLoop.Run(0.2f);
        RewardBasedVideoAd.Instance.watchToEnd = true;
        // A video not watched to the end grants nothing and shows a hint; watchToEnd is put back
        // for later tests.
        Assert.Equal(10, Gems());
        Assert.Equal("广告被跳过了", Host.Screen("Hint").GetComponent<UIHint>().text.text);

        // Unity Ads, as with a game id in AD/ADDATA, comes first; a skipped video grants nothing.
        Advertisement.Initialize("unity-game", "rewardedVideo");
        Advertisement.result = ShowResult.Skipped;
        PlayerLoop.Run(0.1f);
        Shop().BuyZuanshi0();
        PlayerLoop.Run(0.1f);
        Advertisement.result = ShowResult.Finished;
        Advertisement.Initialize(null);
        Assert.Equal(10, Gems());
        // Both the hint from the skipped video above and this one are still active.
        Assert.Equal(2, Host.CountNamed("Hint"));
    }

    [Fact]
    public void OnlyAPaidPurchaseGrantsGemsOrRemovesAdsForGood()
    {
        string folder = Host.Boot(RuntimePlatform.Android);
        Shop().BuyZuanshi1();
        Shop().RemoveId();
        PlayerLoop.Run(0.1f);
        Assert.Equal(5, Gems());
        // Without store approval neither the gem pack nor ad removal takes effect; the 5 gems are
        // the start amount.
        Assert.False(ADManager.Instance.IsRemoveAds());

        Store.ApproveForTest(IAP.Instance.zuanshi2);
        Shop().BuyZuanshi2();
        PlayerLoop.Run(0.1f);
        // The approved pack adds 1100 to the 5 gems, 1105.
        Assert.Equal(1105, Gems());
        Store.ApproveForTest(IAP.Instance.removeId);
        Shop().RemoveId();
        PlayerLoop.Run(0.1f);
        Assert.True(ADManager.Instance.IsRemoveAds());
        int shown = AdBase.shown.Count;
        Assert.True(ADManager.Instance.ShowIntersitialAd());
        PlayerLoop.Run(0.1f);
        // With ads removed the call still returns true, yet nothing is added to AdBase.shown.
        Assert.Equal(shown, AdBase.shown.Count);

        Host.Boot(RuntimePlatform.Android, folder);
        Assert.True(ADManager.Instance.IsRemoveAds());
        Assert.Equal(1105, Gems());

        // On a new device, restoring answers what was bought.
        Host.Boot(RuntimePlatform.Android);
        // This boot has a new empty folder; no approval is made in it before Restore.
        Shop().Restore();
        PlayerLoop.Run(0.1f);
        Assert.True(ADManager.Instance.IsRemoveAds());
    }

    [Fact]
    public void InterstitialShowsWheneverOneIsLoadedAndAfterTheExcuse()
    {
        Host.Boot(RuntimePlatform.Android);
        PlayerLoop.Step(0.02f);
        int shown = AdBase.shown.Count;
        Assert.True(ADManager.Instance.ShowIntersitialAd());
        // A second call fails while no new interstitial has loaded.
        Assert.False(ADManager.Instance.ShowIntersitialAd());
        PlayerLoop.Run(0.1f);
        // Passing true first shows the excuse hint; its interstitial comes after more than 5 s,
        // once the first call's ad is counted.
        Assert.True(ADManager.Instance.ShowIntersitialAd(true));
        Assert.Equal("致歉", Host.Screen("Hint").GetComponent<UIHint>().text.text);
        PlayerLoop.Run(5f);
        Assert.Equal(shown + 1, AdBase.shown.Count);
        PlayerLoop.Run(0.6f);
        Assert.Equal(shown + 2, AdBase.shown.Count);
        Assert.Equal("InterstitialAd", AdBase.shown[shown + 1]);

        // The banner's overlay closing, as the ad SDK tells it, swaps the banner for a new one.
        var field = typeof(ADManager).GetField("bannerView", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        var banner = (BannerView)field.GetValue(ADManager.Instance);
        ADManager.Instance.BHandleOnAdClosed(banner, System.EventArgs.Empty);
        Assert.True(banner.destroyed);
        Assert.False(((BannerView)field.GetValue(ADManager.Instance)).destroyed);

        Host.Boot(RuntimePlatform.LinuxPlayer);
        Assert.False(ADManager.Instance.ShowIntersitialAd());
        // On a desktop boot the interstitial is refused and the hint names the missing resource
        // path.
        Assert.Equal("没有广告配置文件 Resources/AD/ADDATA", Host.Screen("Hint").GetComponent<UIHint>().text.text);
    }

    [Fact]
    public void SharingWritesTheScreenshotOnAPhoneAndOpensTheStoreOnADesktop()
    {
        Host.Boot(RuntimePlatform.Android);
        var share = new GameObject("Share").AddComponent<Share>();
        share.logo = new GameObject("Logo");
        share.screenshotCamera = new GameObject("ShotCamera").AddComponent<Camera>();
        share.Bounds = new GameObject("Bounds").AddComponent<BoxCollider2D>();
        share.Bounds.size = new Vector2(30, 12);
        // The logo is shown for the capture and hidden again a frame later.
        share.ShareGame();
        Assert.True(share.logo.activeSelf);
        PlayerLoop.Step(0.02f);
        var png = Texture2D.FromPng(File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "share.png")));
        // Bounds of 30 by 12 at a width of 2048 give 2048 × 12 / 30 = 819.2, stored as 819 pixels
        // high.
        Assert.Equal((2048, 819), (png.width, png.height));
        Assert.False(share.logo.activeSelf);
        Assert.Equal("分享成功", Host.Screen("Hint").GetComponentInChildren<Text>().text);
        Assert.Contains("扫描二维码下载应用程序", NativeSocialShareManager.Instance.shared[0]);
        // A failed share shows a different hint.
        NativeSocialShareManager.Instance.success = false;
        share.ShareGame();
        PlayerLoop.Step(0.02f);
        Assert.Equal("分享失败了", Host.Screen("Hint").GetComponentInChildren<Text>().text);

        Host.Boot(RuntimePlatform.LinuxPlayer);
        // On a desktop, ShareGame(true) opens the store page.
        new GameObject("Share").AddComponent<Share>().ShareGame(true);
        Assert.Equal("https://play.google.com/store/apps/details?id=com.gallatec.game.waterpressure", Application.lastOpenedURL);
    }

    [Fact]
    public void LeaderboardTitleAndInfoHint()
    {
        Host.Boot();
        var push = new GameObject("PushLeaderboard").AddComponent<PushLeaderboard>();
        push.Push("ddd");
        var layer = Host.Screen("Leaderborard").GetComponent<LeaderboardLayer>();
        // The key "ddd" gives the title "DDD", and its info hint lists the board's fields;
        // "normal" gives "Normal" and a shorter hint.
        Assert.Equal("DDD", layer.title.text);
        layer.PushInfo();
        Assert.Equal("DDD排行榜: 游戏进度, 死亡次数, 游戏难度", Host.Screen("Hint").GetComponent<UIHint>().text.text);
        push.Push("normal");
        layer = Host.Screen("Leaderborard").GetComponent<LeaderboardLayer>();
        Assert.Equal("Normal", layer.title.text);
        layer.PushInfo();
        Assert.Equal("排行榜: 普通", Host.Screen("Hint").GetComponent<UIHint>().text.text);
    }

    [Fact]
    public void VibrationOffStopsTheDeviceAndSurvivesANewBoot()
    {
        string folder = Host.Boot();
        var vibrate = new GameObject("Vibrate").AddComponent<VibrateController>();
        PlayerLoop.Step(0.02f);
        int played = MMVibrationManager.played.Count;
        // Each vibration played is recorded in MMVibrationManager.played.
        vibrate.Vibrate(HapticTypes.Success);
        Assert.Equal(played + 1, MMVibrationManager.played.Count);
        // change() turns vibration off, so the next call plays nothing.
        vibrate.change();
        vibrate.Vibrate(HapticTypes.Success);
        Assert.Equal(played + 1, MMVibrationManager.played.Count);

        Host.Boot(RuntimePlatform.LinuxPlayer, folder);
        Assert.False(new GameObject("Vibrate").AddComponent<VibrateController>().getStatus());
        // A new boot on the same folder reads status 0 from vibrateData.
        Assert.Equal(0, DataManager.Instance.getData("vibrateData").GetNumberValue("status"));
    }
}
