/*
 * Sits on the persistent main object. Escape closes the top UI panel, or opens MainMenu when there
 * is none to close, and the player position is saved on quit and whenever the app is paused.
 */
using UnityEngine;

public class MainGameObj : MonoBehaviour {
    void Start()
    {
        PopDayReward();
    }
    void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
        {
            if (UIController.Instance.PopTop() == false)
            {
                UIController.Instance.Push("MainMenu");
            }
        }
	}
    private void PopDayReward()
    {
    }
      private void OnApplicationQuit() {
        GameStatus.Instance.SavePlayerPosition();
    }
    private void OnApplicationPause (bool pauseStatus) {
        if (pauseStatus) {
            GameStatus.Instance.SavePlayerPosition();
        }
    }

}
