/*
 * Level-select button: Init stores the level number and picks the sprite from the saved completion
 * key, and OnClick sets GameStatus.nowLevel before loading gameSceneName.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SimpleLevelButton : MonoBehaviour
{

    public string gameSceneName;
    public int gameNum;

    public Sprite sp1;
    public Sprite sp2;
    public Image image;
    public void OnClick()
    {
        GameStatus.Instance.nowLevel = gameNum;
        GallaTec.Utils.GoToScene(gameSceneName);
    }

    public void Init(int num)
    {
        gameNum = num;
        // The key is scene name + level + "IsOver", for example "Game3IsOver"; sp2 is shown when
        // IsSaveKey reports it against "1", otherwise sp1.
        if (!GallaTec.Utils.IsSaveKey(string.Format("{0}{1}IsOver", gameSceneName, gameNum), "1"))
        {
            image.sprite = sp1;
        }
        else
        {
            image.sprite = sp2;
        }
    }
}
