/*
 * Calls ResetColor on the RandomColor component of every object in the generator's objList.
 */
using UnityEngine;

public class ReSetColor : MonoBehaviour{
    public BoxListGenerate generarte;
    public void Reset()
    {
        foreach (var item in generarte.objList)
        {
            item.GetComponent<RandomColor>().ResetColor();
        }
    }
}
