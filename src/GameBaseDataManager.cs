/*
 * Loads the GAMEBASEDATA text asset once, in Init, and parses it as a flat YAML map from string to
 * string. Each lookup puts the platform key in front of the name, so on Android the store address
 * comes from "android_store", with "" when that key is absent.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using YamlDotNet.Serialization;

/// <summary>
/// This app's settings from Resources/GameBase/GAMEBASEDATA, keyed by device like AD/ADDATA.
/// </summary>
public class GameBaseDataManager
{
    public static GameBaseDataManager Instance;

    private Dictionary<string, string> dic = new Dictionary<string, string>();

    public static void Init()
    {
        Instance = new GameBaseDataManager();
        Object data = Resources.Load("GameBase/GAMEBASEDATA");
        // A missing asset loads as null; the map then stays empty and every lookup returns its
        // fallback.
        if (data)
        {
            Instance.dic = new Deserializer().Deserialize<Dictionary<string, string>>(new StringReader(data.ToString()));
        }
        else
        {
            Debug.LogError("GALLATEC:没有配置文件 Resources/GameBase/GAMEBASEDATA");
        }
    }

    public string GetBaseStoreUrl()
    {
        string url;
        return dic.TryGetValue(GallaTec.Utils.GetDeviceStr() + "_store", out url) ? url : "";
    }
}
