/*
 * Pools GameObjects by their Resources path. GetGameObj hands out the most recently recycled idle
 * instance for that path, or else instantiates the cached prefab from LoadObjManager and records
 * in keyDic the path the new object came from. RecycleObj uses that record to deactivate an
 * object, move it under root and put it on its path's idle list, so it recycles only objects this
 * pool made. Init must run before any other call, because Instance and uiRoot are null until then.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Object pool keyed by Resources path. Recycled objects wait, inactive, under the persistent root
/// until the same path is asked for again.
/// </summary>
public class GameObjManager
{
    public static GameObjManager Instance;

    public Transform root;
    public RectTransform uiRoot;

    private Dictionary<string, List<GameObject>> idleDic = new Dictionary<string, List<GameObject>>();
    /// <summary>
    /// Nothing is ever removed from keyDic, so an object handed out again still maps to the same
    /// path the next time it is recycled.
    /// </summary>
    private Dictionary<GameObject, string> keyDic = new Dictionary<GameObject, string>();

    public static void Init(Transform root, RectTransform uiRoot)
    {
        Instance = new GameObjManager();
        Instance.root = root;
        Instance.uiRoot = uiRoot;
    }

    public GameObject GetGameObj(string path)
    {
        return GetGameObj(path, null, true);
    }

    public GameObject GetGameObj(string path, Transform parent)
    {
        return GetGameObj(path, parent, true);
    }

    public GameObject GetGameObj(string path, Transform parent, bool worldPositionStays)
    {
        List<GameObject> idle;
        if (idleDic.TryGetValue(path, out idle))
        {
            // Objects of a scene that was unloaded are gone and skipped.
            idle.RemoveAll(o => o == null);
            if (idle.Count > 0)
            {
                GameObject go = idle[idle.Count - 1];
                // Taking from the end makes each path last-in-first-out: after recycling A and
                // then B, the next request for that path gets B.
                idle.RemoveAt(idle.Count - 1);
                go.transform.SetParent(parent, worldPositionStays);
                go.SetActive(true);
                return go;
            }
        }
        GameObject prefab = LoadObjManager.Instance.GetLoadObj<GameObject>(path);
        GameObject obj = Object.Instantiate(prefab, parent, worldPositionStays);
        // Unity names a copy "name(Clone)"; this restores the prefab's plain name.
        obj.name = prefab.name;
        keyDic[obj] = path;
        return obj;
    }

    public GameObject GetGameObj(string path, Vector3 position, Quaternion rotation)
    {
        return GetGameObj(path, position, rotation, null);
    }

    public GameObject GetGameObj(string path, Vector3 position, Quaternion rotation, Transform parent)
    {
        GameObject go = GetGameObj(path, parent, true);
        go.transform.position = position;
        go.transform.rotation = rotation;
        return go;
    }

    public void RecycleObj(GameObject go)
    {
        string path;
        if (go == null || !keyDic.TryGetValue(go, out path))
        {
            return;
        }
        if (!idleDic.ContainsKey(path))
        {
            idleDic[path] = new List<GameObject>();
        }
        // Without this check, recycling the same object twice would list it twice, and two later
        // requests could both get it.
        if (!idleDic[path].Contains(go))
        {
            go.SetActive(false);
            go.transform.SetParent(root, false);
            idleDic[path].Add(go);
        }
    }

    /// <summary>
    /// Recycles every live object ever made from path, including those already idle, which the
    /// Contains check in RecycleObj leaves as they are.
    /// </summary>
    public void RecycleObjAllByKey(string path)
    {
        foreach (var pair in new List<KeyValuePair<GameObject, string>>(keyDic))
        {
            if (pair.Value == path && pair.Key != null)
            {
                RecycleObj(pair.Key);
            }
        }
    }
}
