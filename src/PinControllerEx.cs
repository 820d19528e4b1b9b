using System.Collections;
using System.Collections.Generic;
using GameConnect;
using UnityEngine;

public class PinControllerEx : MonoBehaviour {
	// Use this for initialization
	void OnEnable(){
        GameStatus.Instance.AddPin(transform);
        StartCoroutine(Generate());
    }
    public IEnumerator Generate()
    {
        yield return null;
        // Uses the same key scheme as PinController. With nothing saved, Ry reads NaN and the rotation
        // is left as it is.
        // Components are used as stored, without normalising.
        string str = GameBaseStatus.Instance.GetRunSceneName() + GameStatus.Instance.nowLevel + transform.name;
        double ry = EncryptionManager.GetDouble(str + "Ry", double.NaN);
        if (!double.IsNaN(ry))
        {
            transform.rotation = new Quaternion((float)EncryptionManager.GetDouble(str + "Rx", 0), (float)ry,
                (float)EncryptionManager.GetDouble(str + "Rz", 0),
                (float)EncryptionManager.GetDouble(str + "Rw", 0));
        }
    }
    void OnDestroy()
    {
        GameStatus.Instance.RemovePin(transform);
    }
}
