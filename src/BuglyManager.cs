/*
 * On phones, reads a YAML map from Resources/Bugly/BUGLYDATA and starts Bugly crash reporting with
 * the app id keyed by the device string. Init only builds the instance if none exists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using YamlDotNet.Serialization;

public class BuglyManager : MonoBehaviour
{
    public static BuglyManager instance;
    public static BuglyManager Instance
    {
        get
        {
            return instance;
        }
    }


    public static void Init(){
        if (instance == null)
        {
            instance = new BuglyManager();
        }
    }

    public BuglyManager()
    {
		if (GallaTec.Utils.IsPhone()) {
			UnityEngine.Object BUGLYDATA = Resources.Load ("Bugly/BUGLYDATA");
			if (BUGLYDATA) {
				string data = BUGLYDATA.ToString ();
				Dictionary<string, string> dic = new Deserializer ().Deserialize<Dictionary<string, string>> (new StringReader (data));

				if (dic != null) {
					try{
						BuglyAgent.ConfigDebugMode (false);
						// If this device string has no entry, the dictionary throws and the empty
						// catch swallows it, so reporting silently stays off.
						BuglyAgent.InitWithAppId (dic[GallaTec.Utils.GetDeviceStr()]);
						BuglyAgent.EnableExceptionHandler ();
					}catch(Exception){
					}


				} else {
					Debug.LogWarning ("GALLATEC:没有商品BUGLY 配置文件位置 Resources/BugLy/BUGLYDATA");
				}

			}

        }


    }
}
