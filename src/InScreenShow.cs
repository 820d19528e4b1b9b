/*
 * Turns the listed objects on when this renderer becomes visible to any camera and off when no
 * camera sees it, logging this object's name for each null entry instead of failing.
 */
using System.Collections.Generic;
using UnityEngine;

public class InScreenShow : MonoBehaviour
{
    public List<GameObject> obj = new List<GameObject>();

    private void OnBecameVisible()
    {
        foreach (var o in obj)
        {
            if (o == null)
            {
                Debug.Log(gameObject.name + "___________________________________________________");
            }
            else
            {
                o.SetActive(true);
            }
        }
    }

    private void OnBecameInvisible()
    {
        foreach (var o in obj)
        {
            if (o == null)
            {
                Debug.Log(gameObject.name + "___________________________________________________");
            }
            else
            {
                o.SetActive(false);
            }
        }
    }
}
