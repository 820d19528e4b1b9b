/*
 * Scrolls a set of transforms to the right, wrapping them from x above 5 back to -4.8, but only
 * while the card whose DataBase is stored under "zuanShi" plus index has a level above 0.1.
 */
using UnityEngine;

public class Feng : MonoBehaviour
{
    public int index;
    string cellName;

    public Transform[] objs;

    public GameObject obj;

    double level;

    void Start()
    {
        cellName = "zuanShi" + index;

        Timer.Instance.DelayInvoke(0, () =>
        {
            GameStatus.Instance.gameStatusData.GetDataValue(this.cellName).Bind(Change);
        });
    }

    void Update()
    {
        if (obj.activeSelf && level > 0.1)
        {
            var s = 1;

            foreach (var t in objs)
            {
                if (t.position.x > 5)
                {
                    t.position = new Vector3(-4.8f, t.position.y, t.position.z);
                }
                // Each later transform moves faster: the first at 0.15 units per second, the
                // second at 0.2, and so on.
                t.Translate((s * 0.05f + 0.1f) * Time.deltaTime, 0, 0);
                s++;
            }
        }
    }

    void Change(DataBase data)
    {
        level = data.GetNumberValue("level");
    }

    void OnDestroy()
    {
        GameStatus.Instance.gameStatusData.GetDataValue(cellName).Unbind(Change);
    }
}
