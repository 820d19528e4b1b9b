/*
 * Slides a UI element over one second between its starting height and the screen top on each
 * moveAutoStart call.
 */
using UnityEngine;
using DG.Tweening;

public class Move : MonoBehaviour {

    float startPos;
    RectTransform rTransform;
    void Start()
    {
        rTransform = GetComponent<RectTransform>();
        startPos = rTransform.position.y;
    }
    public void moveAutoStart()
    {
        // An exact match, true only after a finished tween to the top.
        if (rTransform.position.y == Screen.height)
        {
            transform.DOMoveY(startPos, 1f);
          
        }
        else
        {
            transform.DOMoveY(Screen.height, 1f);
        }
    }
}
