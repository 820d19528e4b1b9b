/*
 * A spike that, when touched while idle, scales its target and every extra transform to scale over
 * time and holds. It then scales them back to the target's starting scale over restoreTime,
 * stepping through ATTACK, STATIC, DISINTERGRATE and DEFINE on timers. As a BaitInterface it turns
 * its eyes toward a bait and ignores touches until the bait ends. Start records the original
 * scale.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Prick : TriggerEnemyBase, BaitInterface {
    public Transform target;
    public AudioStatusBase music;
    public List<Transform> targets;
    public float time = 0;
 
    public Vector3 scale;
    
   
    /// <summary>
    /// Set from the target's local scale in Start and applied to the extra targets as well on the
    /// way back.
    /// </summary>
    public Vector3 origenScale;
    public float restoreTime = 0;
    public float staticTime = 0;
    /// <summary>
    /// Non-null between StartTrigger and EndTrigger, and used to block touches meanwhile.
    /// </summary>
    public Transform eyeTarget;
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
            if (music != null)
            {
                music.play();
            }
            type = TriggerEnemyType.ATTACK;
            // Each axis gets its own tween over the same time, so they finish together.
            target.DOScaleY(scale.y, time);
            target.DOScaleX(scale.x, time);
            target.DOScaleZ(scale.z, time);
            foreach (var t in targets)
            {
                t.DOScaleY(scale.y, time);
                t.DOScaleX(scale.x, time);
                t.DOScaleZ(scale.z, time);
            }
            // Delays count from the trigger: time 0.2, staticTime 1 and restoreTime 0.5 give
            // STATIC at 0.2s, shrinking and DISINTERGRATE at 1.2s, and DEFINE at 1.7s.
            Timer.Instance.DelayInvoke(time, () =>
            {
                type = TriggerEnemyType.STATIC;

            });
            Timer.Instance.DelayInvoke(time+ staticTime, () =>
            {
                type = TriggerEnemyType.DISINTERGRATE;

            });
            Timer.Instance.DelayInvoke(time+ staticTime + restoreTime, () =>
            {
                type = TriggerEnemyType.DEFINE;

            });
            // Starts at the same moment as the DISINTERGRATE switch, so the shrink fills the whole
            // restore phase.
            Timer.Instance.DelayInvoke(time + staticTime, () =>
            {

                target.DOScaleY(origenScale.y, restoreTime);
                target.DOScaleX(origenScale.x, restoreTime);
                target.DOScaleZ(origenScale.z, restoreTime);
                foreach (var t in targets)
                {
                    t.DOScaleY(origenScale.y, restoreTime);
                    t.DOScaleX(origenScale.x, restoreTime);
                    t.DOScaleZ(origenScale.z, restoreTime);
                }
            });
        }
    }

    // Use this for initialization
    void Start () {
        // Captured once at Start, so every later cycle restores to this scale.
        origenScale = target.localScale;
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
