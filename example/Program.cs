// The start: does the host's part (Unity's) and no more. It builds the start scene's objects,
// runs frames, feeds a little input, quits, and prints what the game state became.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

class Program
{
    static void Main()
    {
        // The start scene: the main camera and the object with InitGame.
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        new GameObject("InitGame").AddComponent<InitGame>();
        PlayerLoop.Run(1f);

        Input.PressKey(KeyCode.Escape);
        PlayerLoop.Step(0.02f);
        Input.ReleaseKey(KeyCode.Escape);
        Console.WriteLine("Escape with no screen open pushed MainMenu: " + (GameObjManager.Instance.uiRoot.Find("MainMenu") != null));
        Input.PressKey(KeyCode.Escape);
        PlayerLoop.Step(0.02f);
        Input.ReleaseKey(KeyCode.Escape);
        Console.WriteLine("Escape again closed it: " + (GameObjManager.Instance.uiRoot.Find("MainMenu") == null));

        PlayerLoop.Quit();

        var data = GameStatus.Instance.gameStatusData;
        Console.WriteLine("run scene: " + GameBaseStatus.Instance.GetRunSceneName() + ", start scene: " + GameBaseStatus.Instance.GetStartSceneName());
        Console.WriteLine("zuanShi: " + data.GetNumberValue("zuanShi") + ", PlayerStatus: " + data.GetNumberValue("PlayerStatus") + ", playTime: " + data.GetNumberValue("playTime").ToString("f2"));
        Console.WriteLine("ads initialised: " + (GoogleMobileAds.Api.MobileAds.appId != null) + ", purchases initialised: " + Billing.Store.initialized);
        Console.WriteLine("save file: " + EncryptionManager.SavePath + " (" + (File.Exists(EncryptionManager.SavePath) ? new FileInfo(EncryptionManager.SavePath).Length + " bytes" : "missing") + ")");
    }
}
