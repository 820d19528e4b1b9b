/*
 * Sets the button's alpha to 160/255 when the "IsJump" data's "jump" number is 1 and to 60/255
 * otherwise, rechecking on each change of that data.
 */
using UnityEngine;
using UnityEngine.UI;

public class FullButton : MonoBehaviour
{
    public Image button;
    void Start()
    {
        DataManager.Instance.getData("IsJump").Bind(ChangeStatus);
    }

    private void OnDestroy()
    {
        DataManager.Instance.getData("IsJump").Unbind(ChangeStatus);
    }

    void ChangeStatus(DataBase data)
    {
        if (data.GetNumberValue("jump") == 1)
        {
            button.color = new Color(1, 1, 1, 160f / 255f);
        }
        else
        {
            button.color = new Color(1, 1, 1, 60f / 255f);
        }
    }
}
