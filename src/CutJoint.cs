/*
 * On its first trigger it switches to ATTACK, destroys the assigned joint and plays an optional
 * sound; later triggers do nothing.
 */
using UnityEngine;

public class CutJoint : TriggerEnemyBase {

    public AudioStatusBase music;
    private bool isCut = false;

    public Joint2D target;

    
    public override void Trigger(Collider2D collider)
    {
        if (!isCut)
        {
            type = TriggerEnemyType.ATTACK;
            isCut = true;
            Destroy(target);
            if (music != null)
            {
                music.play();
            }

        }
    }
}
