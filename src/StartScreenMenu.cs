using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
/// <summary>
/// Owns the currently loaded level object and keeps the shared game status in step with it when the
/// level changes.
/// </summary>
public class StartScreenMenu : MonoBehaviour
{
    public Transform target;
    public BoxListGenerate boxListGenerate;

    /// <summary>
    /// The level instance taken from the object pool; it is handed back to the pool before the next
    /// level is fetched.
    /// </summary>
    GameObject levelObject;

    /// <summary>
    /// The level shown, which a level button's nowLevel must not replace before it is saved.
    /// </summary>
    int level;
    void Awake()
    {
        // Runs in Awake so the level object and water totals exist before any Start method reads
        // them.
        StartGame();
    }
    /// <summary>
    /// 关卡初始化
    /// </summary>
    public void StartGame()
    {
        // Both lists are cleared before the new level object is fetched, so entries from the
        // previous level never mix with the new one.
        GameStatus.Instance.pinList.Clear();
        GameStatus.Instance.waterHuanList.Clear();
        // The stored maximum is keyed by scene name plus level number plus the field name; a level
        // with no saved value reads 0.
        GameStatus.Instance.gameStatusData.SetNumberValue("waterHuanNumMax", EncryptionManager.GetDouble(GameBaseStatus.Instance.GetRunSceneName() + GameStatus.Instance.nowLevel + "waterHuanNumMax", 0));
        GameStatus.Instance.startScreenMenu = this;
        levelObject = GameObjManager.Instance.GetGameObj("Prefabs/WLevel" + GameStatus.Instance.nowLevel);
        level = GameStatus.Instance.nowLevel;
        // The level prefab must carry a SimpleData component, because its num sets the water
        // capacity.
        boxListGenerate.num = levelObject.GetComponent<SimpleData>().num;
        GameStatus.Instance.waterMax = boxListGenerate.num;
        GameStatus.Instance.WaterNum = 0;
        // Play time is keyed by level number alone, without the scene name used for the maximum
        // above.
        GameStatus.Instance.SetPlayTime((float)EncryptionManager.GetDouble(GameStatus.Instance.nowLevel + "playTime", 0));
    }
    /// <summary>
    /// 上一个关卡
    /// </summary>
    public void Previous()
    {
        // Progress is saved while nowLevel still points at the level being left.
        // Saving comes before the lists are cleared, so the pins are saved too.
        GameStatus.Instance.SavePlayerPosition();
        GameStatus.Instance.pinList.Clear();
        GameStatus.Instance.waterHuanList.Clear();
        GameStatus.Instance.nowLevel -= 1;
        // Wraps around: stepping back from level 1 goes to maxLevel.
        if (GameStatus.Instance.nowLevel < 1)
        {
            GameStatus.Instance.nowLevel = GameStatus.Instance.maxLevel;
        }
        GameStatus.Instance.gameStatusData.SetNumberValue("waterHuanNumMax", EncryptionManager.GetDouble(GameBaseStatus.Instance.GetRunSceneName() + GameStatus.Instance.nowLevel + "waterHuanNumMax", 0));
        // The old level goes back to the pool before the new one is fetched under the same key
        // prefix.
        GameObjManager.Instance.RecycleObj(levelObject);
        levelObject = GameObjManager.Instance.GetGameObj("Prefabs/WLevel" + GameStatus.Instance.nowLevel);
        level = GameStatus.Instance.nowLevel;
        boxListGenerate.num = levelObject.GetComponent<SimpleData>().num;
        GameStatus.Instance.waterMax = boxListGenerate.num;
        GameStatus.Instance.WaterNum = 0;
        // Reset runs after num is updated, so the list is rebuilt at the new level's size.
        boxListGenerate.Reset();
        GameStatus.Instance.SetPlayTime((float)EncryptionManager.GetDouble(GameStatus.Instance.nowLevel + "playTime", 0));
    }
    /// <summary>
    /// 下一个关卡
    /// </summary>
    public void Next()
    {
        GameStatus.Instance.SavePlayerPosition();
        GameStatus.Instance.pinList.Clear();
        GameStatus.Instance.waterHuanList.Clear();
        GameStatus.Instance.nowLevel += 1;
        // Wraps around: stepping past maxLevel returns to level 1.
        if (GameStatus.Instance.nowLevel > GameStatus.Instance.maxLevel)
        {
            GameStatus.Instance.nowLevel = 1;
        }
        GameStatus.Instance.gameStatusData.SetNumberValue("waterHuanNumMax", EncryptionManager.GetDouble(GameBaseStatus.Instance.GetRunSceneName() + GameStatus.Instance.nowLevel + "waterHuanNumMax", 0));
        GameObjManager.Instance.RecycleObj(levelObject);
        levelObject = GameObjManager.Instance.GetGameObj("Prefabs/WLevel" + GameStatus.Instance.nowLevel);
        level = GameStatus.Instance.nowLevel;
        boxListGenerate.num = levelObject.GetComponent<SimpleData>().num;
        GameStatus.Instance.waterMax = boxListGenerate.num;
        GameStatus.Instance.WaterNum = 0;
        boxListGenerate.Reset();
        GameStatus.Instance.SetPlayTime((float)EncryptionManager.GetDouble(GameStatus.Instance.nowLevel + "playTime", 0));
    }
    void Start()
    {
        // The intro hint shows until the "gameInfo" key has been saved as "1".
        if (!GallaTec.Utils.IsSaveKey("gameInfo", "1", false))
        {
            UIController.Instance.PushSelectHint("updateGame", PopWindowHint,"水压游戏介绍",null, "不在提示", "关闭");
        }
    }
    void PopWindowHint(SelectStatus b)
    {
        // Only the confirm choice stores the flag; any other choice lets the hint show again next
        // time.
        if (b == SelectStatus.sure)
        {
            EncryptionManager.SetString("gameInfo", "1");
            EncryptionManager.Save();
        }
    }
    /// <summary>
    /// Saves progress for the level shown when the scene is torn down.
    /// </summary>
    void OnDestroy()
    {
        //保存关卡游戏积分
        int chosen = GameStatus.Instance.nowLevel;
        GameStatus.Instance.nowLevel = level;
        GameStatus.Instance.SavePlayerPosition();
        GameStatus.Instance.nowLevel = chosen;
        // The rings and pins go with the scene, so later saves no longer write them.
        boxListGenerate.objList.Clear();
        GameStatus.Instance.pinList.Clear();
    }
}
