/*
 * A trap that, when touched while idle, plays a particle effect and activates a target object
 * after time. It keeps the target for staticTime, then hides it and stops the particles; states go
 * ATTACK, STATIC, DISINTERGRATE and DEFINE on timers. As a BaitInterface it turns its eyes toward
 * a bait and ignores touches while one is active.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class SpatterParticle : TriggerEnemyBase, BaitInterface {

    /// <summary>
    /// Non-null between StartTrigger and EndTrigger, and blocks touches meanwhile.
    /// </summary>
    public Transform eyeTarget;
    public GameObject target;
    public ParticleSystem particle;
    public float time = 0;
    public float restoreTime = 0;
    public float staticTime = 0;
    public AudioStatusBase music;
    public List<Eye> eyes = new List<Eye>();

    public void StartTrigger(Transform t)
    {
        foreach (var e in eyes)
        {
            e.SetTarget(t);
        }
        eyeTarget = t;
    }

    public void EndTrigger()
    {
        foreach (var e in eyes)
        {
            e.RestoreTarget();
        }
        eyeTarget = null;
    }

    protected override void OnTriggerEnter2D(Collider2D collider)
    {
        if (eyeTarget == null)
        {
            base.OnTriggerEnter2D(collider);
        }
    }
    protected override void OnTriggerStay2D(Collider2D collider)
    {
        if (eyeTarget == null)
        {
            // Stay goes through the base enter handler under the same bait check.
            base.OnTriggerEnter2D(collider);
        }
    }

    public override void Trigger(Collider2D collider)
    {
        if (type == TriggerEnemyType.DEFINE)
        {
            type = TriggerEnemyType.ATTACK;

            if (music != null)
            {
                music.play();
            }
            particle.Play();
            // The target appears only when ATTACK ends, so time 0.5 shows it at 0.5s.
            Timer.Instance.DelayInvoke(time, () =>
            {
                type = TriggerEnemyType.STATIC;
                target.SetActive(true);

            });
            Timer.Instance.DelayInvoke(time + staticTime, () =>
            {
                type = TriggerEnemyType.DISINTERGRATE;

            });
            Timer.Instance.DelayInvoke(time + staticTime + restoreTime, () =>
            {
                type = TriggerEnemyType.DEFINE;
                
            });
            // Scheduled for the same moment as DISINTERGRATE, so the target hides as that state
            // begins and DEFINE follows restoreTime later.
            Timer.Instance.DelayInvoke(time + staticTime, () =>
            {
                //词缀关闭，然后停止粒子
                target.SetActive(false);
                particle.Stop();
                // Only a looping sound is stopped here, while a one-shot sound plays out.
                if (music != null)
                {
                    if (music.IsLoop())
                        music.stop();
                }
            });
        }
    }
}
