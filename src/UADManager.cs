/*
 * Sets up Unity Ads from a YAML map in the AD/ADDATA text asset, using the entry whose key is the
 * device string plus "_u". It then shows the "video" or "rewardedVideo" placement. Each show
 * method returns false without calling the callback when its placement is not ready. Otherwise the
 * ad's ShowResult goes to the callback.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using YamlDotNet.Serialization;

/// <summary>
/// Unity Ads, started with the game id under "device_u" in AD/ADDATA; without it no ad is shown.
/// </summary>
public class UADManager
{
    public static UADManager Instance;

    public static void Init()
    {
        Instance = new UADManager();
        UnityEngine.Object ADDATA = Resources.Load("AD/ADDATA");
        if (ADDATA)
        {
            var dic = new Deserializer().Deserialize<Dictionary<string, string>>(new StringReader(ADDATA.ToString()));
            string key = GallaTec.Utils.GetDeviceStr() + "_u";
            if (dic != null && dic.ContainsKey(key))
            {
                Advertisement.Initialize(dic[key], "video", "rewardedVideo");
            }
        }
    }

    /// <summary>
    /// An interstitial video; with excuse, after the apology hint closes.
    /// </summary>
    public bool PopAd(Action<ShowResult> callback, bool excuse)
    {
        if (!Advertisement.IsReady("video"))
        {
            return false;
        }
        if (excuse)
        {
            // The hint closes after 5.5 seconds, and its Destroy callback then starts the video.
            // The callback therefore gets its result only after both the hint and the ad.
            UIController.Instance.PushHint("ShowAdExcuse", "致歉", null, false, data => Show("video", callback), 5.5f);
        }
        else
        {
            Show("video", callback);
        }
        return true;
    }

    public bool ShowRewardedAd(Action<ShowResult> callback)
    {
        if (!Advertisement.IsReady("rewardedVideo"))
        {
            return false;
        }
        Show("rewardedVideo", callback);
        return true;
    }

    private void Show(string placement, Action<ShowResult> callback)
    {
        Advertisement.Show(placement, new ShowOptions { resultCallback = callback });
    }
}
