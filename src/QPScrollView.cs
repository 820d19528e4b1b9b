using UnityEngine;

/// <summary>
/// A scroll list whose cells come from the pool under its content.
/// </summary>
public class QPScrollView : MonoBehaviour
{
    public Transform content;

    public GameObject Push(string path)
    {
        return GameObjManager.Instance.GetGameObj(path, content, false);
    }
}
