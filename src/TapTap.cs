/*
 * On Start, when IAPManager reports isTapTap, every listed target is deactivated; otherwise they
 * are left as they are.
 */
using System.Collections.Generic;
using UnityEngine;

public class TapTap : MonoBehaviour
{
    public List<Transform> targets = new List<Transform>();
    // Use this for initialization
    void Start()
    {
        if (IAPManager.Instance.isTapTap)
        {
            foreach (Transform transform in targets)
            {
                transform.gameObject.SetActive(false);
            }
        }
    }
}
