/*
 * On Start, sets GameStatus.maxLevel to num and spawns num buttons from path under target, calling
 * Init on them with 1 through num.
 */
using UnityEngine;

public class SimpleLevelLayer : MonoBehaviour
{
    public string path;
    public int num;
    public Transform target;
    void Start()
    {
        GameStatus.Instance.maxLevel = num;
        for (int i = 1; i <= num; i++)
        {
            SimpleLevelButton slb = GameObjManager.Instance.GetGameObj(path, target).GetComponent<SimpleLevelButton>();
            slb.Init(i);
        }
    }
}
