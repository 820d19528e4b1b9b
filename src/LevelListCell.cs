/*
 * Shows one level button: Init loads its picture and applies the lock material unless GameStatus
 * reports the level open. Clicking an open level starts it, and clicking a locked one shows a hint
 * passing the previous level's number.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelListCell : MonoBehaviour
{
    public Material lockMaterial;

    int index;

    bool isReady;
    public void Init(int index)
    {
        isReady = false;
        var image = transform.GetComponent<Image>();
        image.sprite = LoadObjManager.Instance.GetLoadObj<Sprite>("Texture/level_cell_" + index);
        this.index = index;
        if (GameStatus.Instance.IsLevelOpen(index))
        {
            isReady = true;
            image.material = null;
        }
        else
        {
            image.material = lockMaterial;
        }

    }
    public void OnClick()
    {
        if (isReady)
        {
            GameStatus.Instance.StartGame(index);
        }
        else
        {
            string[] str = new string[] { (index - 1).ToString() };

            UIController.Instance.PushHint("需要完成关卡2", "需要完成关卡2", str);
        }
    }
}
