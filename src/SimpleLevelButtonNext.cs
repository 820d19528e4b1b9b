/*
 * Button handler that moves GameStatus's start-screen menu to its next page.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SimpleLevelButtonNext : MonoBehaviour
{
    public string gameSceneName;
    public void OnClick()
    {
        GameStatus.Instance.startScreenMenu.Next();
    }
}
