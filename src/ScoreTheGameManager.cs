/*
 * Opens the ScoreBox screen, and sends the player to the store page whose address
 * GameBaseDataManager supplies. Both go through a singleton made on first use.
 */
using UnityEngine;

public class ScoreTheGameManager
{
    private static ScoreTheGameManager instance;
    public static ScoreTheGameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ScoreTheGameManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// Opens the rate-us screen.
    /// </summary>
    public void PopScoreBox()
    {
        UIController.Instance.Push("ScoreBox");
    }

    public void GoToStoreScore()
    {
        Application.OpenURL(GameBaseDataManager.Instance.GetBaseStoreUrl());
    }
}
