/*
 * Holds the game's shared state as a lazily created singleton around the "GameStatus" DataBase.
 * Init first copies old save keys to scene-prefixed ones once per version, then loads saved values
 * into the DataBase and starts counting play time. Other methods count water rings and pins, save
 * their transforms and the player's position, and build the per-difficulty keys that decide which
 * levels are open; GetSaveStartKey reads "GameLevel", so that value must be set first.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameStatus
{
    public DataBase gameStatusData;


    public int nowLevel = 1;

    public static GameStatus instance;

    public static GameStatus Instance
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
    public static void Init()
    {
        const string VERSION = "5";
        // When the stored scene version differs, the saved position and rotation of 38 objects and
        // the best ring count are copied from unprefixed keys to "WaterGameScene1" keys,
        // defaulting to 0; writing the version afterwards stops this from running again.
        if (EncryptionManager.GetString("sceneVersion", "") != VERSION)
        {
            for (int i = 0; i < 38; i++)
            {
                var newKey = string.Format("WaterGameScene1huanObj{0}", i);
                var oldKey = string.Format("huanObj{0}", i);
                EncryptionManager.SetDouble(newKey + "Px", EncryptionManager.GetDouble(oldKey + "Px", 0));
                EncryptionManager.SetDouble(newKey + "Py", EncryptionManager.GetDouble(oldKey + "Py", 0));
                EncryptionManager.SetDouble(newKey + "Pz", EncryptionManager.GetDouble(oldKey + "Pz", 0));
                EncryptionManager.SetDouble(newKey + "Rx", EncryptionManager.GetDouble(oldKey + "Rx", 0));
                EncryptionManager.SetDouble(newKey + "Ry", EncryptionManager.GetDouble(oldKey + "Ry", 0));
                EncryptionManager.SetDouble(newKey + "Rz", EncryptionManager.GetDouble(oldKey + "Rz", 0));
                EncryptionManager.SetDouble(newKey + "Rw", EncryptionManager.GetDouble(oldKey + "Rw", 0));
            }

            EncryptionManager.SetDouble("WaterGameScene1waterHuanNumMax", EncryptionManager.GetDouble("waterHuanNumMax", 0));

            EncryptionManager.SetString("sceneVersion", VERSION);

            EncryptionManager.Save();
        }

        // instance is assigned before the lines below, so their calls through Instance reuse it
        // rather than entering Init again.
        instance = new GameStatus();
        instance.audioStatusBase = AudioManager.Instance.GetDefaultAudioStatusBase("die");

        instance.gameStatusData = DataManager.Instance.addData("GameStatus");
        // With nothing saved this value starts at 5, while the ring count, player status and ad
        // die count are set fresh rather than loaded.
        instance.gameStatusData.SetNumberValue("zuanShi", EncryptionManager.GetDouble("zuanShi", 5));
        Instance.gameStatusData.SetStringValue("FindFriends", EncryptionManager.GetString("FindFriends", ""));
        Instance.gameStatusData.SetStringValue("StartScene2", EncryptionManager.GetString("StartScene2", ""));
        Instance.gameStatusData.SetNumberValue("playTime", EncryptionManager.GetDouble("playTime", 0));

        Instance.gameStatusData.SetNumberValue("waterHuanNum", 0);
        instance.gameStatusData.SetNumberValue("PlayerStatus", 3);
        Instance.SetPlayerDieNum(0);

        // Play time grows by each frame's delta through the timer's update hook.
        Timer.Instance.BindUpdate(Instance.UpdateTime);
    }

    private void UpdateTime()
    {
        gameStatusData.SetNumberValue("playTime", gameStatusData.GetNumberValue("playTime") + Time.deltaTime);
    }

    public void SetPlayTime(float time)
    {
        gameStatusData.SetNumberValue("playTime", time);
    }

    public Transform target;

    public Transform player;

    /// <summary>
    /// The save key of the level the player was started in.
    /// </summary>
    public string playerKey;

    public Transform startTarget;

    public bool isRelive;

    public float gameProgress;

    public int WaterNum;

    public int waterMax;

    public StartScreenMenu startScreenMenu;

    public List<Transform> pinList = new List<Transform>();

    public List<Transform> waterHuanList = new List<Transform>();

    public int maxLevel = 5;

    public void AddWaterHuan(Transform t)
    {
        // Adding the same transform twice is ignored, so the count equals the number of distinct
        // rings.
        if (!waterHuanList.Contains(t))
        {
            waterHuanList.Add(t);
            var num = waterHuanList.Count;

            gameStatusData.SetNumberValue("waterHuanNum", num);

            // A save happens on a new best or when the goal is reached: with waterMax 10 and a
            // best of 6, the seventh ring saves a new best, and the tenth also marks the level as
            // over and plays the sound.
            if (num >= waterMax || num > gameStatusData.GetNumberValue("waterHuanNumMax"))
            {
                gameStatusData.SetNumberValue("waterHuanNumMax", num);
                if (num >= waterMax)
                {
                    audioStatusBase.play();
                    EncryptionManager.SetString(GameBaseStatus.Instance.GetRunSceneName() + nowLevel + "IsOver", "1");
                }
                EncryptionManager.SetDouble(GameBaseStatus.Instance.GetRunSceneName() + nowLevel + "waterHuanNumMax", num);
                EncryptionManager.Save();
            }
        }
    }

    public void RemoveWaterHuan(Transform t)
    {
        if (waterHuanList.Contains(t))
        {
            // Removing lowers the live count but leaves the saved best untouched.
            waterHuanList.Remove(t);
            gameStatusData.SetNumberValue("waterHuanNum", waterHuanList.Count);
        }
    }

    public void SetStartScene(string name)
    {
        GameBaseStatus.Instance.SetStartSceneName(name);
    }

    public bool IsOver()
    {
        return gameStatusData.GetNumberValue("isOver") == 1;
    }

    public void SetIsOver(bool b)
    {
        if (b)
        {
            gameStatusData.SetNumberValue("isOver", 1);
        }
        else
        {
            gameStatusData.SetNumberValue("isOver", 0);
        }
    }

    public void RelivePlayer()
    {
        UIController.Instance.Pop("OverLayer");
        Instance.SetPlayerStatus(1);
        // Each revival adds one to the saved "ReliveNum" count and saves at once.
        EncryptionManager.SetInt("ReliveNum", EncryptionManager.GetInt("ReliveNum", 0) + 1);
        EncryptionManager.Save();
        FireBaseManager.Instance.Analytics("relive_player" + Instance.gameStatusData.GetNumberValue("level").ToString("f0"));
    }

    public bool IsFindFriends()
    {
        return gameStatusData.GetStringValue("FindFriends") == "1";
    }

    public bool IsStartScene2()
    {
        return gameStatusData.GetStringValue("StartScene2") == "1";
    }

    public void SetPlayerStatus(int status)
    {
        gameStatusData.SetNumberValue("PlayerStatus", status);
    }

    public double GetPlayerStatus()
    {
        return gameStatusData.GetNumberValue("PlayerStatus");
    }

    public void SetPlayerDieNum(int num)
    {
        // The ad die count has its own key, separate from "PlayerDieNum", which StartGame and
        // replays set.
        gameStatusData.SetNumberValue("PlayerDieNumShowAd", num);
    }

    public int GetPlayerDieNum()
    {
        return (int)gameStatusData.GetNumberValue("PlayerDieNumShowAd");
    }

    public AudioStatusBase audioStatusBase;

    public void AddPin(Transform t)
    {
        if (!pinList.Contains(t))
        {
            pinList.Add(t);
        }
    }

    public void RemovePin(Transform t)
    {
        if (pinList.Contains(t))
        {
            pinList.Remove(t);
        }
    }

    public void SavePlayerPosition()
    {
        // In a level scene the player's position is saved under the key its level was started
        // with, where PlayerController.Start reads it back.
        if (player != null)
        {
            EncryptionManager.SetDouble(playerKey + "PlayerPx", player.position.x);
            EncryptionManager.SetDouble(playerKey + "PlayerPy", player.position.y);
            EncryptionManager.SetDouble(playerKey + "PlayerPz", player.position.z);
            EncryptionManager.Save();
        }
        string name = GameBaseStatus.Instance.GetRunSceneName() + nowLevel;
        var data = DataManager.Instance.getData("huanObj");
        if (data != null)
        {
            EncryptionManager.SetDouble(nowLevel + "playTime", gameStatusData.GetNumberValue("playTime"));
            // Object transforms are keyed by their position in the generator's list, so they match
            // on reload only if the list keeps the same order; pins are keyed by name instead.
            var list = (data.GetObjectValue("BoxListGenerate") as BoxListGenerate).objList;
            var index = 0;
            foreach (var obj in list)
            {
                var key = string.Format("{0}huanObj{1}", name, index);
                EncryptionManager.SetDouble(key + "Px", obj.transform.position.x);
                EncryptionManager.SetDouble(key + "Py", obj.transform.position.y);
                EncryptionManager.SetDouble(key + "Pz", obj.transform.position.z);
                // Rotation is stored as the four quaternion components, not as Euler angles.
                EncryptionManager.SetDouble(key + "Rx", obj.transform.rotation.x);
                EncryptionManager.SetDouble(key + "Ry", obj.transform.rotation.y);
                EncryptionManager.SetDouble(key + "Rz", obj.transform.rotation.z);
                EncryptionManager.SetDouble(key + "Rw", obj.transform.rotation.w);
                index++;
            }
            foreach (var pin in pinList)
            {
                var key = string.Format("{0}{1}", name, pin.name);
                EncryptionManager.SetDouble(key + "Px", pin.position.x);
                EncryptionManager.SetDouble(key + "Py", pin.position.y);
                EncryptionManager.SetDouble(key + "Pz", pin.position.z);
                EncryptionManager.SetDouble(key + "Rx", pin.rotation.x);
                EncryptionManager.SetDouble(key + "Ry", pin.rotation.y);
                EncryptionManager.SetDouble(key + "Rz", pin.rotation.z);
                EncryptionManager.SetDouble(key + "Rw", pin.rotation.w);
            }

            EncryptionManager.SetString("isSave", "1");
            EncryptionManager.Save();
        }
    }

    public bool IsLevelOpen(int index)
    {
        // Level 1 is open in any case; level n is open when the key for level n - 1 under the
        // current difficulty holds 1.
        return index == 1 || EncryptionManager.GetInt(GetSaveStartKey() + (index - 1), 0) == 1;
    }

    /// <summary>
    /// Tells the level map ("levelData") the last unlocked level.
    /// </summary>
    public void SetNowLevel()
    {
        int last = 1;
        // The loop keeps the highest open level from 2 up to maxLevel, even if a lower level in
        // between is closed.
        for (int i = 2; i <= maxLevel; i++)
        {
            if (IsLevelOpen(i))
            {
                last = i;
            }
        }
        DataManager.Instance.getData("levelData").SetStringValue("NowLevel", last.ToString());
    }

    public void SetLeaderboard()
    {
        var level = (int)gameStatusData.GetNumberValue("level");

        var gamelevel = (int)Instance.gameStatusData.GetNumberValue("GameLevel");

        int dieNum = 0;

        // Death counts from keys 0 to maxLevel - 1 are summed, and 1 is used when the total is 0.
        for (int i = 0; i < maxLevel; i++)
        {
            string key = GetSaveStartKey() + i;
            dieNum += EncryptionManager.GetInt(key + "DieNum", 0);
        }

        if (dieNum == 0)
        {
            dieNum = 1;
        }
    }

    public void SetAchievement(string key, UIChangeDelegate callback = null)
    {
        GallaTec.Utils.IsPhone();
        // A given callback is called at once with null.
        if (callback != null)
        {
            callback(null);
        }
    }

    public void Reward()
    {
    }

    public string GetSaveStartKey()
    {
        // "GameLevel" is formatted without decimals, so difficulty 2 gives a prefix ending in
        // "2level_"; callers append the level number.
        return "difficulty_+" + gameStatusData.GetNumberValue("GameLevel").ToString("f0") + "level_";
    }

    public void StartGame(int level, bool force = false)
    {
        target = null;
        // The stored "level" is one less than the scene number: StartGame(3) stores 2, reads the
        // death count under the key ending in 2 and loads LevelScene3.
        gameStatusData.SetNumberValue("level", level - 1);
        string key = Instance.GetSaveStartKey() + (level - 1);
        gameStatusData.SetNumberValue("PlayerDieNum", EncryptionManager.GetInt(key + "DieNum", 0));
        GallaTec.Utils.GoToScene("LevelScene" + level, force);
    }

    public void SaveGame()
    {

    }

    public void Over()
    {

    }

}
