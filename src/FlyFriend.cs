/*
 * A companion sprite follows the player and, when Explore is called, leaves to chase an enemy that
 * its trigger collider has seen, then comes back to the player. The trigger callbacks keep
 * enemyList filled with transforms tagged "TriggerEnemy". Explore picks one of them, caches its
 * TriggerEnemyBase and points the FollowingPlayer component at it. Each frame, Update turns the
 * eyes and flips the sprite toward the current target and decides when the chase ends. SetPlayer
 * and SetFollowTarget must be called first, because Update does nothing while player is null and
 * playerFollwTarget is where the sprite returns.
 */
using System.Collections.Generic;
using UnityEngine;

public class FlyFriend : MonoBehaviour
{
    public FollowingPlayer follow;
    private Transform player;
    /// <summary>
    /// Where the sprite returns after a chase; only SetFollowTarget writes it, so a chase cannot
    /// overwrite it.
    /// </summary>
    private Transform playerFollwTarget;
    //可以改变的数据
    //设置飞行精灵渲染精灵
    public SpriteRenderer sRenderer;
    public Transform eye1;
    public Transform eye2;
    public AudioStatusBase music;
    private List<Transform> enemyList = new List<Transform>();
    // Use this for initialization
    void Start()
    {

    }

    public void Reset()
    {
        // Clears only the seen enemies; a chase in progress goes on. OnTriggerStay2D adds back any
        // enemy still inside the collider.
        enemyList.Clear();
    }
    public void SetSortingLayer(int i)
    {
        sRenderer.sortingLayerID = i;
    }

    public void SetOrderLayer(int i)
    {
        sRenderer.sortingOrder = i;
    }
    public void SetPlayer(Transform t)
    {
        player = t;
    }
    //设置F的飞行目标
    public void SetFollowTarget(Transform t)
    {
        follow.target = t;
        playerFollwTarget = t;
    }
    //设置Fy的飞行目标
    public void SetEnemyFollowTarget(Transform t)
    {
        // Changes only follow.target and leaves playerFollwTarget alone, so Update can still send
        // the sprite back.
        follow.target = t;
    }
    private Transform enemyTarget;
    private TriggerEnemyBase enemyTrigger;
    public void Explore()
    {
        float navLen = 0f;
        // Keeps the entry with the greatest distance, since navLen starts at 0 and is replaced
        // whenever a larger one turns up. For example, enemies 2 and 5 units away end with the
        // 5-unit one chosen.
        foreach (var item in enemyList)
        {
            // Destroyed transforms stay in the list; Unity's null test skips them here.
            if (!item)
            {
                continue;
            }
            float res = Vector3.Distance(transform.position, item.position);
            if (enemyTarget == null || navLen < res)
            {
                enemyTarget = item;
                navLen = res;
            }
        }
        if(enemyTarget != null)
        {
            enemyTrigger = enemyTarget.GetComponent<TriggerEnemyBase>();
            SetEnemyFollowTarget(enemyTarget);
            if (music)
            {
                music.play();
            }
        }
    }
    private float attackTime;
    void Update()
    {
        if(player == null)
        {
            return;
        }
        // follow.target is the chased enemy or the player target, so null here means the object it
        // pointed at is gone.
        if (follow.target == null)
        {
            // The chased enemy was destroyed: follow the player again.
            enemyTarget = null;
            attackTime = 0;
            SetFollowTarget(playerFollwTarget);
            return;
        }
        if (enemyTarget != null)
        {
            // Counts seconds since the chase began; past 2 seconds the sprite gives up and
            // returns.
            attackTime += Time.deltaTime;
            UpdateEye(enemyTarget);
            //如果目标触发器不为0 或者 等待超过2秒
            if (enemyTrigger.type != TriggerEnemyType.DEFINE || attackTime > 2)
            {
                enemyTarget = null;
                attackTime = 0;
                SetFollowTarget(playerFollwTarget);
            }
        }
        else
        {
            UpdateEye(player);
        }
    }
    //让飞行精灵眼睛看着 一个目标
    public void UpdateEye(Transform t)
    {
        // Setting right turns each eye's local x axis toward the target.
        eye1.right = t.position - eye1.position;
        eye2.right = t.position - eye2.position; //小角度 无法变化
        // 如果 跟随目标的方向 是右侧
        if (t.position.x > transform.position.x)
        {
            transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);

            eye2.localScale = new Vector3(Mathf.Abs(eye2.localScale.x), eye2.localScale.y, eye2.localScale.z);
            eye1.localScale = new Vector3(Mathf.Abs(eye1.localScale.x), eye1.localScale.y, eye1.localScale.z);
        }
        else 
        {
            transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
            eye2.localScale = new Vector3(-Mathf.Abs(eye2.localScale.x), eye2.localScale.y, eye2.localScale.z);
            eye1.localScale = new Vector3(-Mathf.Abs(eye1.localScale.x), eye1.localScale.y, eye1.localScale.z);
        }
    }
    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "TriggerEnemy" && !enemyList.Contains(collision.transform))
        {
            enemyList.Add(collision.transform);
        }
    }
    public void OnTriggerStay2D(Collider2D collision)
    {
        // Repeats the Enter check so enemies already inside when the list was cleared are picked
        // up again; Contains keeps each transform listed once.
        if (collision.tag == "TriggerEnemy" && !enemyList.Contains(collision.transform))
        {
            enemyList.Add(collision.transform);
        }
    }
    public void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "TriggerEnemy" && enemyList.Contains(collision.transform))
        {
            enemyList.Remove(collision.transform);
        }
    }
}
