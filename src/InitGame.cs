/*
 * Runs the game's one-time startup. The static isInit survives scene loads, so the first Awake
 * sets up the managers, builds the persistent MainGameObject and MainCanvas, registers data
 * entries and picks platform-specific parts. Every later Awake only records the scene name and
 * refreshes Scale2D.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using GallaTec;

public class InitGame : MonoBehaviour {
    //场景对象，只有配置网络才会存在 不能清除数据 和这个对象赋值
    static bool isInit = false;
    static bool isSend = false;
    void Awake () {

        // Later scene loads only name the scene that is running and refresh Scale2D, because the
        // objects from the first run persist through DontDestroyOnLoad.
        if (isInit) {
            GameBaseStatus.Instance.SetRunSceneName (SceneManager.GetActiveScene ().name);
            Scale2D.Update ();
            return;
        }
        BuglyManager.Init ();
        isInit = true;

        // Comes before the other setup so that later steps which read or write through
        // EncryptionManager find it ready.
        EncryptionManager.Init ("YOUR_ENCRYPTION_KEY", "YOUR_ENCRYPTION_IV");
        DataManager.Init ();
        DataManager dm = DataManager.Instance;
        GameObject g = Instantiate (Resources.Load<GameObject> ("Prefabs/MainGameObject"));
        g.GetComponent<MainGameObj> ();
        Utils.RemoveCloneStr (g);
        DontDestroyOnLoad (g);
        GameObject g2 = Instantiate (Resources.Load<GameObject> ("UIPrefabs/MainCanvas"));
        DontDestroyOnLoad (g2);
        // GameObjManager is given both persistent roots, the main object's transform and the
        // canvas rect.
        GameObjManager.Init (g.transform, g2.GetComponent<RectTransform> ());
        Timer.Instance = g.AddComponent<Timer> ();
        GameBaseDataManager.Init ();
        NativeSocialShareManager.Instance = g.GetComponent<NativeSocialShareManager>();
        dm.addData ("Scale2D", null);
        dm.addData ("WinLevelReward", null);
        dm.addData ("levelData", null); //保存已经解锁了的最后关卡
        GameBaseStatus.Init ();
        GravityManager.Init ();
        AudioManager.Init (g);
        GameStatus.Init ();
        GameStatus.Instance.SetNowLevel ();
        VibrateManager.Init ();

        // GameStatus.Init above must run first so maxLevel is set. For each level 1 to maxLevel
        // for which Utils.IsNewDay returns false, "level"+i is set to 1 in the WinLevelReward
        // data.
        for (int i = 1; i <= GameStatus.Instance.maxLevel; i++)
        {
            if (!Utils.IsNewDay("WinLevelReward" + i))
            {
                DataManager.Instance.getData("WinLevelReward").SetNumberValue("level" + i, 1);
            }
        }
        dm.addData ("TouchStatus", null);
        IconManager.Init ();
        Scale2D.Init (null);
        UIController.Init ();
        dm.addData ("IsJump", null);
        GuideManager.Init ();
        HintManager.Init ();
        GameStatus.Instance.SetStartScene("StartWaterScene");
        GameBaseStatus.Instance.SetRunSceneName("StartWaterScene");

        // Desktop builds add a SteamManager under the main object; phones set up WebViewManager
        // with the WebViewObject on it.
        if (!Utils.IsPhone()) {
            Instantiate(Resources.Load<GameObject> ("Prefabs/SteamManager"),g.transform);
        }else{
            WebViewManager.Init(g.GetComponent<WebViewObject>());
        }
        //进入游戏时 商店核心对象
        IAPManager.Init(IAP.Instance.Finish);
        ADManager.Init(true);
        FireBaseManager.Init();
    }
    void Start () {
        // isSend is set once per process, while Photo.isSave is set on every Start.
        if (!isSend) {
            isSend = true;
        }
        Photo.isSave = true;

    }

}
