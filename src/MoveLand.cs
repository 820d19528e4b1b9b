/*
 * A platform that, when touched while idle, waits readyTime, slides its target to a local goal
 * over time, holds, then slides back to its start over restoreTime. It steps through ATTACK,
 * STATIC, DISINTERGRATE and DEFINE on timers. Start fixes the start and goal positions, and a
 * non-zero local offset overrides the inspector goal.
 */
using UnityEngine;
using DG.Tweening;

public class MoveLand : TriggerEnemyBase {

    public AudioStatusBase music;
    public Transform target;
    public float time = 0;
    public float readyTime = 0.1f;
    public Vector3 targetPosition;
    /// <summary>
    /// A non-zero offset is added to the start local position to form targetPosition; zero keeps
    /// targetPosition as set.
    /// </summary>
    public Vector3 localTargetPosition = Vector3.zero;
    public float restoreTime = 0;
    public float staticTime = 0;


    [HideInInspector]
    public Vector3 origenPosition;  
    [HideInInspector]
    public Vector3 worldTargetPosition;

    public override void Trigger(Collider2D collider)
    {
        if (type == TriggerEnemyType.DEFINE)
        {
            type = TriggerEnemyType.ATTACK;
            Timer.Instance.DelayInvoke(readyTime, () =>
            {
                target.DOLocalMove(targetPosition, time);
                if (music != null)
                {
                    music.play();
                }
            });
            // Every delay counts from the trigger and includes readyTime: readyTime 0.1, time 1,
            // staticTime 2 and restoreTime 1 give STATIC at 1.1s, the return at 3.1s and DEFINE at
            // 4.1s.
            Timer.Instance.DelayInvoke(time+ readyTime, () =>
            {
                if(music != null)
                {
                    music.stop();
                }
                type = TriggerEnemyType.STATIC;

            });
            Timer.Instance.DelayInvoke(time + staticTime + readyTime, () =>
            {
                type = TriggerEnemyType.DISINTERGRATE;

            });
            Timer.Instance.DelayInvoke(time + staticTime + restoreTime + readyTime, () =>
            {
                if (music != null)
                {
                    music.stop();
                }
                type = TriggerEnemyType.DEFINE;

            });
            Timer.Instance.DelayInvoke(time + staticTime + readyTime, () =>
            {
                if (music != null)
                {
                    music.play();
                }
                // The return uses the world start position, while the outward move used local
                // coordinates.
                target.DOMove(origenPosition, restoreTime);
              
            });
        }
    }

    // Use this for initialization
    void Start()
    {
        if (localTargetPosition != Vector3.zero)
        {
            targetPosition = target.localPosition + localTargetPosition;
        }
        // The world goal is the world start shifted by the local difference: local (0,0) to (2,0)
        // at world (5,1) gives (7,1).
        worldTargetPosition = target.position + (targetPosition - target.localPosition);
        origenPosition = target.position;
    }
}
