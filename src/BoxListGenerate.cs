using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes num rings from the ring prefab in a row under target, each back at the pose saved for the
/// running scene and level. Registered as object "BoxListGenerate" in the "huanObj" DataBase, where
/// GameStatus.SavePlayerPosition finds the rings to save.
/// </summary>
public class BoxListGenerate : MonoBehaviour
{
    public int num;
    public List<GameObject> objList = new List<GameObject>();
    public string path = "Prefabs/Huan";
    public Transform target;
    public float space = 0.6f;

    void Awake()
    {
        DataManager.Instance.addData("huanObj").SetObjectValue("BoxListGenerate", this);
    }

    void Start()
    {
        Generate();
    }

    /// <summary>
    /// Rebuilds the rings for a new num or level.
    /// </summary>
    public void Reset()
    {
        foreach (var obj in objList)
        {
            GameObjManager.Instance.RecycleObj(obj);
        }
        objList.Clear();
        Generate();
    }

    private void Generate()
    {
        string name = GameBaseStatus.Instance.GetRunSceneName() + GameStatus.Instance.nowLevel;
        for (int i = 0; i < num; i++)
        {
            GameObject g = GameObjManager.Instance.GetGameObj(path, target);
            objList.Add(g);
            var key = string.Format("{0}huanObj{1}", name, i);
            var rotation = new Quaternion((float)EncryptionManager.GetDouble(key + "Rx"), (float)EncryptionManager.GetDouble(key + "Ry"),
                (float)EncryptionManager.GetDouble(key + "Rz"), (float)EncryptionManager.GetDouble(key + "Rw"));
            // A saved rotation is never all zeros, so all zeros means nothing was saved.
            if (rotation.x == 0 && rotation.y == 0 && rotation.z == 0 && rotation.w == 0)
            {
                SetStartPoint(g, i);
            }
            else
            {
                g.transform.position = new Vector3((float)EncryptionManager.GetDouble(key + "Px"), (float)EncryptionManager.GetDouble(key + "Py"),
                    (float)EncryptionManager.GetDouble(key + "Pz"));
                g.transform.rotation = rotation;
            }
        }
    }

    /// <summary>
    /// Puts every ring back at its start point, at rest.
    /// </summary>
    public void ResetPoint()
    {
        for (int i = 0; i < objList.Count; i++)
        {
            SetStartPoint(objList[i], i);
            objList[i].GetComponent<Rigidbody>().velocity = Vector3.zero;
        }
    }

    private void SetStartPoint(GameObject g, int i)
    {
        g.transform.position = transform.position + new Vector3(space * (i - (num - 1) / 2f), 0, 0);
        g.transform.rotation = Quaternion.identity;
    }
}
