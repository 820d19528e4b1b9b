// The start: does the host's part (Unity's) and no more. It builds the start scene's objects,
// runs frames, feeds a little input, quits, and prints what the game state became.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

class Program
{
    /// <summary>
    /// Holds the key down for one 0.02-second step only, so it reads as pressed during that single
    /// frame.
    /// </summary>
    static void Press(KeyCode key)
    {
        Input.PressKey(key);
        PlayerLoop.Step(0.02f);
        Input.ReleaseKey(key);
    }

    /// <summary>
    /// Counts only the active direct children of Fountain, because enumerating a Transform yields
    /// just its immediate children.
    /// </summary>
    static int Drops()
    {
        return GameObject.Find("Fountain").transform.Cast<Transform>().Count(t => t.gameObject.activeSelf);
    }

    static void Main()
    {
        StartScreenMenu menu = Scenes.StartWaterScene();
        // One second of frames lets the scene's Awake and Start calls, ring generation included,
        // run before any state is printed.
        PlayerLoop.Run(1f);
        // The same data object is kept and read again after Quit, so the last lines show its final
        // values.
        var status = GameStatus.Instance.gameStatusData;
        Console.WriteLine("level " + GameStatus.Instance.nowLevel + ": " + GameStatus.Instance.waterMax + " rings");

        var fountain = GameObject.Find("Fountain").GetComponent<Fountain>();
        fountain.OnPointerDown(new PointerEventData { position = new Vector2(640, 100) });
        PlayerLoop.Run(1f);
        Console.WriteLine("fountain held 1 s: " + Drops() + " drops in the air");
        fountain.OnPointerUp(new PointerEventData());
        PlayerLoop.Run(2.5f);
        Console.WriteLine("released, 2.5 s later: " + Drops() + " drops in the air");

        GameObject.Find("Next").GetComponent<SimpleLevelButtonNext>().OnClick();
        // One frame runs after the click, and only then are the level, ring count and stored best
        // read.
        PlayerLoop.Step(0.02f);
        Console.WriteLine("Next: level " + GameStatus.Instance.nowLevel + ", " + GameStatus.Instance.waterMax + " rings, best " + status.GetNumberValue("waterHuanNumMax"));

        Press(KeyCode.Escape);
        Console.WriteLine("Escape with no screen open pushed MainMenu: " + (GameObjManager.Instance.uiRoot.Find("MainMenu") != null));

        // Quit runs before the last reads, so they show the state and the save file as left after
        // quitting.
        PlayerLoop.Quit();

        Console.WriteLine("run scene: " + GameBaseStatus.Instance.GetRunSceneName() + ", start scene: " + GameBaseStatus.Instance.GetStartSceneName());
        Console.WriteLine("zuanShi: " + status.GetNumberValue("zuanShi") + ", PlayerStatus: " + status.GetNumberValue("PlayerStatus") + ", playTime: " + status.GetNumberValue("playTime").ToString("f2"));
        Console.WriteLine("ads initialised: " + (GoogleMobileAds.Api.MobileAds.appId != null) + ", purchases initialised: " + Billing.Store.initialized);
        // The saved flag reads false when the key is absent, because GetString then returns its
        // empty default.
        Console.WriteLine("save file: " + EncryptionManager.SavePath + " (" + (File.Exists(EncryptionManager.SavePath) ? new FileInfo(EncryptionManager.SavePath).Length + " bytes" : "missing") + ", rings saved: " + (EncryptionManager.GetString("isSave") == "1") + ")");
    }
}
