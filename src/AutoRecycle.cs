using UnityEngine;

/// <summary>
/// Goes back to the pool time seconds after Init.
/// </summary>
public class AutoRecycle : MonoBehaviour
{
    public float time = 2;
    private float nowTime = -1;

    public void Init()
    {
        nowTime = time;
    }

    void Update()
    {
        if (nowTime < 0)
        {
            return;
        }
        nowTime -= Time.deltaTime;
        if (nowTime < 0)
        {
            GameObjManager.Instance.RecycleObj(gameObject);
        }
    }
}
