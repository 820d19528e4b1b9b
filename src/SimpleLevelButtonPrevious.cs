/*
 * Button handler that moves GameStatus's start-screen menu to its previous page.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SimpleLevelButtonPrevious : MonoBehaviour
{
    public string gameSceneName;

    public void OnClick()
    {
        GameStatus.Instance.startScreenMenu.Previous();
    }
}
