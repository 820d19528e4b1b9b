using System.Collections;
using System.Collections.Generic;
using GameConnect;
using UnityEngine;
using UnityEngine.Playables;

public class PinController : MonoBehaviour {
    void OnEnable(){
        GameStatus.Instance.AddPin(transform);
        StartCoroutine(Generate());
    }
    public IEnumerator Generate()
    {
        // Waits one frame so the restore runs after this frame's setup calls.
        yield return null;
        // The key is scene name + level + object name, so objects with the same name share a save.
        // With nothing saved, z reads NaN and the position is left as it is.
        string str = GameBaseStatus.Instance.GetRunSceneName() + GameStatus.Instance.nowLevel + transform.name;
        double v3z = EncryptionManager.GetDouble(str + "Pz", double.NaN);
        if(!double.IsNaN(v3z))
        {
            transform.position = new Vector3((float)EncryptionManager.GetDouble(str + "Px", 0),(float)EncryptionManager.GetDouble(str + "Py", 0), (float)v3z);
        }
    }
    void OnDestroy(){
        GameStatus.Instance.RemovePin(transform);
    }
}
