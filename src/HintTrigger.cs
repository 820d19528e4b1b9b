/*
 * Adds its hint on trigger unless GallaTec.Utils.IsSaveKey reports the key as already saved.
 */
using UnityEngine;

public class HintTrigger : TriggerEnemyBase
{
    public string hintKey = "";

    public override void Trigger(Collider2D collider)
    {
        if (!GallaTec.Utils.IsSaveKey(hintKey, "1", true))
        {
            HintManager.Instance.AddHint(hintKey);
        }
    }
}
