/*
 * When touched while idle, plays its sound after readyTime and steps through ATTACK, STATIC,
 * DISINTERGRATE and back to DEFINE on timers.
 */
using UnityEngine;
using DG.Tweening;

public class TriggerMusic : TriggerEnemyBase {

    public AudioStatusBase music;
    public float time = 0;
    public float readyTime = 0.1f;

    public float restoreTime = 0;
    public float staticTime = 0;

    public override void Trigger(Collider2D collider)
    {
        if (type == TriggerEnemyType.DEFINE)
        {
            type = TriggerEnemyType.ATTACK;
            Timer.Instance.DelayInvoke(readyTime, () =>
            {
                music.play();
                
            });
            // Every delay includes readyTime: readyTime 0.1, time 1, staticTime 1 and restoreTime
            // 1 give STATIC at 1.1s, DISINTERGRATE at 2.1s and DEFINE at 3.1s.
            Timer.Instance.DelayInvoke(time + readyTime, () =>
            {
                type = TriggerEnemyType.STATIC;

            });
            Timer.Instance.DelayInvoke(time+staticTime+ readyTime, () =>
            {
                type = TriggerEnemyType.DISINTERGRATE;

            });
            Timer.Instance.DelayInvoke(time+ staticTime + restoreTime+ readyTime, () =>
            {
                type = TriggerEnemyType.DEFINE;

            });
            Timer.Instance.DelayInvoke(time + staticTime + readyTime, () =>
            {
              
            });
        }
    }
}
