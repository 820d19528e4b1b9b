/*
 * Shows the GameStatus value named by dataName with a "Lv: " prefix, on the first bind and on each
 * change of that key.
 */
using UnityEngine;
using UnityEngine.UI;

public class BindLvNum : MonoBehaviour
{
    public string dataName;

    public Text tex;

    void Start()
    {
        GameStatus.Instance.gameStatusData.Bind(Change);
    }

    void Change(DataBase data)
    {
        if (data.initBind || data.ChangeDic.ContainsKey(dataName))
        {
            // The cast truncates, so 3.9 shows as Lv: 3.
            tex.text = "Lv: " + (int)data.GetNumberValue(dataName);
        }
    }

    private void OnDestroy()
    {
        GameStatus.Instance.gameStatusData.Unbind(Change);
    }
}
