using System;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;
using YamlDotNet.Serialization;
using System.IO;

public class ADManager
{
    public static bool ADTest = false;//true为测试广告ID

    bool isReady = false;
    public int loadMaxNum = 2;//加载重试次数
    private bool isBanner = true;
    public static ADManager instance;
    bool isReward = false;

    private Action<bool> callback;

    public Action vOnclickCallback;
    public Action bOnclickCallback;
    public Action iOnclickCallback;


    private ADStatus BannerADStatus;
    private ADStatus VideoADStatus;
    private ADStatus InterstitialADStatus;



    public static void Init(bool isBanner = true)
    {
        DataManager.Instance.addData("RemoveAD").SetNumberValue("popAdStatus",EncryptionManager.GetInt("RemoveAD", 0));
        instance = new ADManager();
        instance.Start(isBanner);

    }
    public static ADManager Instance
    {
        get
        {
            if (instance == null)
            {
                Init();

            }
            return instance;
        }
    }

    private RewardBasedVideoAd rewardBasedVideo;

    private InterstitialAd interstitial;
    private BannerView bannerView;
    private void Start(bool isBanner)
    {
        if (IsRemoveAds()) return;
        this.isBanner = isBanner;

        isReady = true;

        InitADStatus(out BannerADStatus);
        InitADStatus(out VideoADStatus);
        InitADStatus(out InterstitialADStatus);

        UnityEngine.Object ADDATA = Resources.Load("AD/ADDATA");
        if (ADDATA)
        {
            string data = ADDATA.ToString();
            Dictionary<string, string> dic = new Deserializer().Deserialize<Dictionary<string, string>>(new StringReader(data));
            string key = GallaTec.Utils.GetDeviceStr();



            if (ADTest && dic != null)
            { //官方测试广告
                if (dic.ContainsKey(key + "_v"))
                {
                    dic[key + "_v"] = "ca-app-pub-3940256099942544/5224354917";
                }
                if (dic.ContainsKey(key + "_i"))
                {
                    dic[key + "_i"] = "ca-app-pub-3940256099942544/1033173712";
                }
                if (dic.ContainsKey(key + "_b"))
                {
                    dic[key + "_b"] = "ca-app-pub-3940256099942544/6300978111";
                }


            }

            if (dic != null && dic.ContainsKey(key))
            {
                MobileAds.Initialize(dic[key]);

                if (dic.ContainsKey(key + "_v"))
                {
                    initVideo(dic[key + "_v"]);
                }
                if (dic.ContainsKey(key + "_i"))
                {
                    InterstitialADStatus.adId= dic[key + "_i"];
                    RequestInterstitial();
                }
                if (dic.ContainsKey(key + "_b"))
                {
                    BannerADStatus.adId = dic[key + "_b"];
                    RequestBanner();
                }


            }
            else
            {
                Debug.LogWarning("GALLATEC:没有广告ID 配置文件位置Resources/AD/ADDATA");
                UIController.Instance.PushHint("没有广告ID", "没有广告ID 配置文件位置Resources/AD/ADDATA");
            }

        }
        else
        {
            Debug.LogError("GALLATEC:没有广告配置文件 Resources/AD/ADDATA");
            UIController.Instance.PushHint("没有广告ID", "没有广告配置文件 Resources/AD/ADDATA");
        }


        InitUAD();

    }

    private void InitADStatus(out ADStatus ads)
    {
        ads = new ADStatus();
        ads.loadNum = 0;
        ads.adId = "";
    }

    private void initVideo(string key)
    {
        VideoADStatus.adId = key;
        this.rewardBasedVideo = RewardBasedVideoAd.Instance;

        // RewardBasedVideoAd is a singleton, so handlers should only be registered once.
        this.rewardBasedVideo.OnAdLoaded += this.HandleRewardBasedVideoLoaded;
        this.rewardBasedVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
        this.rewardBasedVideo.OnAdOpening += this.HandleRewardBasedVideoOpened;
        this.rewardBasedVideo.OnAdStarted += this.HandleRewardBasedVideoStarted;
        this.rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
        this.rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;
        this.rewardBasedVideo.OnAdLeavingApplication += this.HandleRewardBasedVideoLeftApplication;


        this.RequestRewardBasedVideo();

    }

    private void RequestRewardBasedVideo()
    {
        if (!isReady) return;
#if UNITY_EDITOR
        string adUnitId = "unused";
#elif UNITY_ANDROID
        string adUnitId = VideoADStatus.adId;
#elif UNITY_IPHONE
        string adUnitId = VideoADStatus.adId;
#else
        string adUnitId = "unexpected_platform";
#endif

        AdRequest request = new AdRequest.Builder()
              .AddExtra("max_ad_content_rating", "T")
                .Build();

        this.rewardBasedVideo.LoadAd(request, adUnitId);
    }

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        if (VideoADStatus.loadNum < loadMaxNum)
        {
            VideoADStatus.loadNum++;
            RequestRewardBasedVideo();
        }

    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {

    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {

    }

    /// <summary>
    /// 发送广告回调
    /// </summary>
    private void sendCallback()
    {
        if (isReward)
        {
            callback(true);
        }
        else
        {
            callback(false);
            UIController.Instance.PushHint("adError", "广告被跳过了");
        }
        callback = null;
        isReward = false;
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {

        if (callback != null)
        {
            Timer.Instance.DelayInvoke(0f, sendCallback);
        }

        RequestRewardBasedVideo();
        RequestBanner();
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        isReward = true;

    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        isReward = true;
        if (vOnclickCallback != null)
        {
            vOnclickCallback();
        }


    }


    //----------------------------------------------------
    //插页
    private void RequestInterstitial()
    {
        if (!isReady) return;
        // 当广告加载失败时重新加 载也重用相同的UNIT_ID

#if UNITY_ANDROID
        string adUnitId = InterstitialADStatus.adId;

#elif UNITY_IPHONE
        string adUnitId = InterstitialADStatus.adId;

#else
        string adUnitId = "unexpected_platform";

#endif
        interstitial = new InterstitialAd(adUnitId);

        // 为插页广告请求广告事件  
        interstitial.OnAdLoaded += this.HandleOnAdLoaded;
        interstitial.OnAdFailedToLoad += this.HandleOnAdFailedToLoad;
        interstitial.OnAdOpening += this.HandleOnAdOpened;
        interstitial.OnAdClosed += this.HandleOnAdClosed;
        interstitial.OnAdLeavingApplication += this.HandleOnAdLeftApplication;
        AdRequest request = new AdRequest.Builder()
                .AddExtra("max_ad_content_rating", "T")
                 .Build();
        interstitial.LoadAd(request);
    }

    public void HandleOnAdLoaded(object sender, EventArgs args)
    {
    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        if (InterstitialADStatus.loadNum < loadMaxNum)
        {
            InterstitialADStatus.loadNum++;
            interstitial.Destroy();
            RequestInterstitial();
        }
    }

    public void HandleOnAdOpened(object sender, EventArgs args)
    {
    }



    public void HandleOnAdClosed(object sender, EventArgs args)
    {
        interstitial.Destroy();
        RequestInterstitial();
        RequestBanner();
    }

    public void HandleOnAdLeftApplication(object sender, EventArgs args)
    {
        if (iOnclickCallback != null)
        {
            iOnclickCallback();
        }

    }

    //-------------------------------------------------------
    //平台底部广告
    private void RequestBanner()
    {
        DataManager.Instance.getData("GameStatus").SetVectorValue("AdBannerSize",Vector3.zero);
        
        if (!isReady) return;
        if (DataManager.Instance.getData("RemoveAD").GetNumberValue("popAdStatus") == 1f) return;
        if (!isBanner) return;//屏蔽谷歌的Banner
        // 添加你的正式广告单位ID
#if UNITY_ANDROID
        string adUnitId = BannerADStatus.adId;
#elif UNITY_IPHONE
            string adUnitId = BannerADStatus.adId;
#else
        string adUnitId = "unexpected_platform";
#endif

        // 由ad unit id，广告尺寸 (包括标准的 BANNER, IAB_BANNER, IAB_LEADERBOARD, IAB_MRECT), 和屏幕上的广告 
        HideBannerAdTop();
        bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Top);

        // banner广告的请求的广告事件
        bannerView.OnAdLoaded += this.BHandleOnAdLoaded;
        bannerView.OnAdFailedToLoad += this.BHandleOnAdFailedToLoad;
        bannerView.OnAdOpening += this.BHandleOnAdOpened;
        bannerView.OnAdClosed += this.BHandleOnAdClosed;
        bannerView.OnAdLeavingApplication += this.BHandleOnAdLeftApplication;

        AdRequest request = new AdRequest.Builder()
               .AddExtra("max_ad_content_rating", "T")

                .Build();

        // 为加载的屏幕加载一个新的banner
        bannerView.LoadAd(request);
    }

    public void BHandleOnAdLoaded(object sender, EventArgs args)
    {
        DataManager.Instance.getData("GameStatus").SetVectorValue("AdBannerSize", new Vector3(AdSize.SmartBanner.Width, AdSize.SmartBanner.Height, 0));
        
    }

    public void BHandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
 

        if (BannerADStatus.loadNum < loadMaxNum)
        {
            BannerADStatus.loadNum++;
            RequestBanner();
        }



    }

    public void BHandleOnAdOpened(object sender, EventArgs args)
    {
    }



    public void BHandleOnAdClosed(object sender, EventArgs args)
    {
        RequestBanner();
    }

    public void BHandleOnAdLeftApplication(object sender, EventArgs args)
    {
        if (bOnclickCallback != null)
        {
            bOnclickCallback();
        }


    }


    //-------------------------------------------------------
    //UAD
    private void InitUAD()
    {
        UADManager.Init();
    }

    private void UADCallBack(ShowResult result)
    {
        if(result==ShowResult.Finished) {
            isReward = true;
        }
        else {
            isReward = false;
        }

        if (callback != null)
        {
            Timer.Instance.DelayInvoke(0f, sendCallback);
        }
        RequestBanner();
    }


    //-------------------------------------------------------
    /// <summary>
    /// 显示插页 返回是否获取广告
    /// </summary>
    public bool ShowIntersitialAd(bool excuse = false)
    {
        if (!isReady) return false;
        if (DataManager.Instance.getData("RemoveAD").GetNumberValue("popAdStatus") > 0.2) //充值挡广告
        {
            return true;
        }
        if (InterstitialADStatus.adId == "")
        {
            UIController.Instance.PushHint("没有广告ID", "没有广告配置文件 Resources/AD/ADDATA");
            return false;
        }
        if (UADManager.Instance.PopAd(UADCallBack, excuse)) {

            this.HideBannerAdTop();
            return true;

        }
        else if (interstitial.IsLoaded())
        {
            this.HideBannerAdTop();


            if (excuse)
            {
                UIChangeDelegate act = delegate (UIData data)
                {
                    if (data.uiChangeType != UIChangeType.Destroy) return;
                    interstitial.Show();
                };
                UIController.Instance.PushHint("ShowAdExcuse", "致歉", null, false, act, 5.5f);
            }
            else
            {
                interstitial.Show();
            }
            return true;
        }


        if (InterstitialADStatus.loadNum >= loadMaxNum)
        {
            InterstitialADStatus.loadNum = 0;
            interstitial.Destroy();
            RequestInterstitial();
        }
        return false;
    }
    /// <summary>
    /// 显示视频广告
    /// </summary>
    /// <param name="callback"> 回调 true看完广告</param>
    /// <returns>是否有广告</returns>
    public bool ShowRewardAd(Action<bool> callback, bool isHint = true)
    {
        if (!isReady) return false;
        if (VideoADStatus.adId == "")
        {
            UIController.Instance.PushHint("没有广告ID", "没有广告配置文件 Resources/AD/ADDATA");
            return false;
        }
        if (UADManager.Instance.ShowRewardedAd(UADCallBack))
        {
            this.HideBannerAdTop();
            this.callback = callback;

        }
        else if (this.rewardBasedVideo.IsLoaded())
        {
            this.HideBannerAdTop();
            this.rewardBasedVideo.Show();

            this.callback = callback;

        }
        else
        {
            if (VideoADStatus.loadNum >= loadMaxNum)
            {
                VideoADStatus.loadNum = 0;
                this.RequestRewardBasedVideo();
            }
            if (isHint) UIController.Instance.PushHint("ShowRewardedAd", "广告还没有准备好");
            return false;
        }
        return true;
    }


    /// <summary>
    /// 隐藏底部广告
    /// </summary>
    public void HideBannerAdTop()
    {
        if (bannerView != null)
        {
            bannerView.Destroy();
        }
    }


    /// <summary>
    /// 优先播放视频
    /// </summary>
    /// <returns></returns>
    public bool ShowAdEx()
    {
        if (!isReady) return false;
        if (DataManager.Instance.getData("RemoveAD").GetNumberValue("popAdStatus") == 1f) return true;
        if (ShowRewardAd(null, false))
        {
            return true;
        }
        else if (ShowIntersitialAd(false))
        {
            return true;
        }
        else
        {
            return false;
        }

    }

    /// <summary>
    /// 优先播放插页
    /// </summary>
    /// <returns></returns>
    public bool ShowAdEx2()
    {
        if (!isReady) return false;
        if (DataManager.Instance.getData("RemoveAD").GetNumberValue("popAdStatus") == 1f) return true;
        if (ShowIntersitialAd(false))
        {
            return true;
        }
        else if (ShowRewardAd(null, false))
        {
            return true;
        }
        else
        {
            return false;
        }

    }

    /// <summary>
    /// 移除广告
    /// </summary>
    public void RemoveAds()
    {
        DataManager.Instance.getData("RemoveAD").SetNumberValue("popAdStatus", 1);
        EncryptionManager.SetInt("RemoveAD", 1);
        EncryptionManager.Save();
        HideBannerAdTop();
    }
    public bool IsRemoveAds()
    {
        return DataManager.Instance.getData("RemoveAD").GetNumberValue("popAdStatus") == 1f;
    }
}
