/*
 * Caches Resources.Load results by path in a singleton made on first use. An entry that is null,
 * such as an asset that was not found, is loaded again on every request. A type that does not
 * match gives null through the as cast.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Resources.Load with a cache.
/// </summary>
public class LoadObjManager
{
    private static LoadObjManager instance;
    public static LoadObjManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new LoadObjManager();
            }
            return instance;
        }
    }

    private Dictionary<string, Object> objDic = new Dictionary<string, Object>();

    public T GetLoadObj<T>(string path) where T : Object
    {
        Object obj;
        if (!objDic.TryGetValue(path, out obj) || obj == null)
        {
            obj = Resources.Load<T>(path);
            objDic[path] = obj;
        }
        return obj as T;
    }
}
