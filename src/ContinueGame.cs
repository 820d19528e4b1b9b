/*
 * Starts, restarts and replays levels through GameStatus. The static level and force fields are
 * shared by every instance and read by PlayGame, so StartGame and SetGameLevel set them before
 * calling it. RePlayer asks for confirmation, and RePlayerEx resets the current level's state once
 * it is confirmed.
 */
using UnityEngine;

public class ContinueGame : MonoBehaviour
{
    static int level = 0;
    static bool force = false;

    public void StartGame(bool force = false)
    {
        // GameStatus.StartGame stores one less than the scene number in "level", so adding 2 moves
        // to the next scene: with "level" 2 (LevelScene3 running) this starts LevelScene4.
        level = (int)(GameStatus.Instance.gameStatusData.GetNumberValue("level") + 2);
        ContinueGame.force = force;
        PlayGame();
    }

    public void ReStartGame()
    {
        force = false;
        UIController.Instance.Push("SelectGameLevel");
        FireBaseManager.Instance.Analytics("restart_game" + GameStatus.Instance.gameStatusData.GetNumberValue("level").ToString("f0"));
    }

    public void SetGameLevel(int gameLevel)
    {
        GameStatus.Instance.gameStatusData.SetNumberValue("GameLevel", gameLevel);
        EncryptionManager.SetInt("GameLevel", gameLevel);
        // Choosing a difficulty starts from LevelScene1, with "level" reset to 0 to match.
        level = 1;
        GameStatus.Instance.gameStatusData.SetNumberValue("level", 0);
        EncryptionManager.Save();
        FireBaseManager.Instance.Analytics("game_level" + gameLevel);
        PlayGame();
    }

    public void PlayGame()
    {
        GameStatus.Instance.StartGame(level, force);
    }

    void RePlayerEx(SelectStatus b)
    {
        if (b == SelectStatus.sure)
        {
            string str = GameStatus.Instance.gameStatusData.GetNumberValue("level").ToString("f0");
            GameStatus.Instance.SetIsOver(false);
            string key = GameStatus.Instance.GetSaveStartKey() + str;
            GameStatus.Instance.target = GameStatus.Instance.startTarget;
            UIController.Instance.Pop("OverLayer");
            UIController.Instance.Pop("OverLayerEx2");
            GameStatus.Instance.SetPlayerStatus(1);
            // The replay count for this level's key goes up by one and its death count is cleared,
            // both saved before analytics is sent.
            EncryptionManager.SetInt(key + "RePlayerNum", EncryptionManager.GetInt(key + "RePlayerNum", 0) + 1);
            EncryptionManager.SetInt(key + "DieNum", 0);
            GameStatus.Instance.gameStatusData.SetNumberValue("PlayerDieNum", 0);
            EncryptionManager.Save();
            FireBaseManager.Instance.Analytics("replay_game" + str);
        }
    }

    public void RePlayer()
    {
        UIController.Instance.PushSelectHint("PlayGame", RePlayerEx, "重新玩");
    }

    public void PushLevelList(int gameLevel)
    {
        GameStatus.Instance.gameStatusData.SetNumberValue("GameLevel", gameLevel);
        UIController.Instance.Push("SelectLevel2");
    }
}
