/*
 * An enemy that grows a chain of pooled body segments toward whatever touched it, then shrinks
 * back once the chase stops. Trigger records the target and starts growth. Update spawns one
 * segment every time seconds at the anchor target and moves the anchor moveDis closer. Once
 * movement stops, it recycles the newest segment every restoreTime seconds and pulls the anchor
 * back to it. As a BaitInterface it turns its eyes toward a bait and ignores touches meanwhile; as
 * a HeadAttackInterface it pauses growth during a head attack.
 */
using System.Collections.Generic;
using UnityEngine;

public class BobbitWorm : TriggerEnemyBase, BaitInterface, HeadAttackInterface
{
    public Transform target;
    public string bodyKey;
    public AudioStatusBase music;
    public List<GameObject> bodyList;
    public List<Transform> targets;
    public float time = 0;
    public float restoreTime = 0;
    /// <summary>
    /// One accumulator serves both growing and shrinking; leaving the trigger or ending an attack
    /// resets it to zero.
    /// </summary>
    private float tempTime;
    public float staticTime = 0;
    public Transform eyeTarget;
    private bool isAttack = false;
    private bool isMove = false;

    public Eye head;
    public float moveDis = 0.5f;

    private Transform attackTarget;
    public List<Eye> eyes = new List<Eye>();
    public void StartAttack(Transform t)
    {
        Attack();
    }
    public void EndAttack()
    {
        isMove = false;
        isAttack = false;
        if (head != null)
        {
            head.RestoreTarget();
        }
        tempTime = 0;
    }

    public void StartTrigger(Transform t)
    {
        foreach(var e in eyes)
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
        // While a bait holds the eyes, new touches are ignored.
        if (eyeTarget == null)
        {
            base.OnTriggerEnter2D(collider);
        }
    }
    protected override  void OnTriggerStay2D(Collider2D collider)
    {
        if (eyeTarget == null)
        {
            // Stay goes through the base enter handler under the same bait check.
            base.OnTriggerEnter2D(collider);
        }
    }
    protected override void OnTriggerExit2D(Collider2D collider)
    {
        // Leaving the trigger stops growth, which lets the shrinking branch in Update take over.
        isMove = false;
        isAttack = false;
        tempTime = 0;
    }
    public void Attack()
    {
        isAttack = true;
        if (head != null)
        {
            head.SetTarget(null);
        }
    }

    public override void Trigger(Collider2D collider)
    {
        attackTarget = collider.transform;
        // The sound plays only on the first touch of a chase, not on every stay.
        if (!isMove)
        {
            if (music != null)
            {
                music.play();
            }
        }
        isMove = true;
    }


    void Update()
    {
        if (isMove && !isAttack)
        {




            tempTime += Time.deltaTime;
            if (tempTime >= time && attackTarget != null && attackTarget.gameObject.activeSelf)
            {
                // Subtracting keeps the overshoot: with time 0.5 and tempTime 0.52, 0.02 carries
                // toward the next segment.
                tempTime -= time;

                GameObject g= GameObjManager.Instance.GetGameObj(bodyKey, target.parent);
                bodyList.Add(g);
                g.transform.position = target.position;
                // The segment points from the anchor toward the target, then keeps only its local
                // z rotation so it stays flat in 2D.
                g.transform.right = attackTarget.position - g.transform.position;
                g.transform.localEulerAngles = new Vector3(0, 0, g.transform.localEulerAngles.z);
                // The anchor steps at most moveDis toward the target and never passes it.
                target.position = Vector3.MoveTowards(target.position, attackTarget.position, moveDis);
            }
        }

        // A missing or inactive target ends both chasing and attacking, which allows shrinking to
        // begin.
        if (attackTarget == null || (!attackTarget.gameObject.activeSelf))
        {
            isMove = false;
            isAttack = false;
        }

        if (!isMove && !isAttack && bodyList.Count > 0)
        {
            tempTime += Time.deltaTime;
            if (tempTime >= restoreTime)
            {
                tempTime -= restoreTime;
                // Segments come off last in, first out, and the anchor jumps to each removed
                // segment, retracing the chain.
                GameObject g = bodyList[bodyList.Count - 1];
                target.position = g.transform.position;
                GameObjManager.Instance.RecycleObj(g);
                bodyList.Remove(g);
            }
        }
    }

    void Start()
    {

    }
}
