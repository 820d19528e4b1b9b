/*
 * Sets the button's alpha to 160/255 when the status string "FindFriends" is "1" and to 60/255
 * otherwise, rechecking on each change of the status data.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlyButton : MonoBehaviour
{
    public Image button;
    void Start()
    {
        GameStatus.Instance.gameStatusData.Bind(ChangeStatus);
    }

    private void OnDestroy()
    {
        GameStatus.Instance.gameStatusData.Unbind(ChangeStatus);
    }

    void ChangeStatus(DataBase data)
    {
        if (data.GetStringValue("FindFriends")=="1")
        {
            button.color = new Color(1, 1, 1, 160f / 255f);
        }
        else
        {
            button.color = new Color(1, 1, 1, 60f / 255f);
        }
    }
}
