/*
 * A platform that, when touched while idle, rotates its target by rotation around its local axes
 * over time and holds. It then rotates back by the same amount over restoreTime, stepping through
 * ATTACK, STATIC, DISINTERGRATE and DEFINE on timers.
 */
using UnityEngine;
using DG.Tweening;

public class RotationLand : TriggerEnemyBase
{
    public Transform target;
    public float time = 0;
    public Vector3 rotation;
    public float restoreTime = 0;
    public float staticTime = 0;
    public AudioStatusBase music;

    public override void Trigger(Collider2D collider)
    {
        if (type == TriggerEnemyType.DEFINE)
        {
            type = TriggerEnemyType.ATTACK;
            if (music != null)
            {
                music.play();
            }
            // LocalAxisAdd adds to the current rotation, so the later -rotation cancels it.
            target.DORotate(rotation, time, RotateMode.LocalAxisAdd);
            // Delays count from the trigger: time 1, staticTime 2 and restoreTime 1 give STATIC at
            // 1s, the return at 3s and DEFINE at 4s.
            Timer.Instance.DelayInvoke(time, () =>
            {
                type = TriggerEnemyType.STATIC;
                if (music != null)
                    music.stop();
            });
            Timer.Instance.DelayInvoke(time + staticTime, () =>
            {
                type = TriggerEnemyType.DISINTERGRATE;

            });
            Timer.Instance.DelayInvoke(time + staticTime + restoreTime, () =>
            {
                type = TriggerEnemyType.DEFINE;
                if (music != null)
                    music.stop();
            });
            Timer.Instance.DelayInvoke(time + staticTime, () =>
            {
                if (music != null)
                {
                    
                    // Only a looping sound is restarted for the return, and DEFINE stops it again.
                    if (music.IsLoop())
                    { 
                        music.play();
                    }
                }
                target.DORotate(-rotation, restoreTime, RotateMode.LocalAxisAdd);

            });

        }
    }

    // Use this for initialization
    void Start()
    {
       
    }
}
