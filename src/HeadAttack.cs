/*
 * A trigger enemy that, when touched while idle, calls StartAttack on every HeadAttackInterface
 * found on a chosen transform. It then moves through ATTACK, STATIC and DISINTERGRATE on timers,
 * finally returning to DEFINE and calling EndAttack on each. It binds to game status changes in
 * Awake and unbinds in OnDestroy.
 */
using UnityEngine;

public class HeadAttack : TriggerEnemyBase {
    public Transform headAttackInterfaceBase;
    public HeadAttackInterface[] callBacks;
    public float time = 0;
    public float restoreTime = 0;
    public float staticTime = 0;


    void Awake()
    {
        if (headAttackInterfaceBase != null)
        {
            // Takes every HeadAttackInterface component on the base; with no base set, callBacks
            // is left as assigned.
            callBacks = headAttackInterfaceBase.GetComponents<HeadAttackInterface>();
        }
        GameStatus.Instance.gameStatusData.Bind(ChangePlayerStatus);
    }
    void OnDestroy()
    {
        GameStatus.Instance.gameStatusData.Unbind(ChangePlayerStatus);
    }
    public override void Trigger(Collider2D collider)
    {
        // Only an idle enemy with a base starts a cycle; touches during the cycle are ignored.
        if (type == TriggerEnemyType.DEFINE && headAttackInterfaceBase != null)
        {
            type = TriggerEnemyType.ATTACK;

            foreach(var c  in callBacks)
            {
                c.StartAttack(transform);
            }
            // Delays all count from this moment: time 1, staticTime 0.5 and restoreTime 2 give
            // STATIC at 1s, DISINTERGRATE at 1.5s, and DEFINE with EndAttack at 3.5s.
            Timer.Instance.DelayInvoke(time, () =>
            {
                type = TriggerEnemyType.STATIC;

            });
            Timer.Instance.DelayInvoke(time + staticTime, () =>
            {
                type = TriggerEnemyType.DISINTERGRATE;

            });
            Timer.Instance.DelayInvoke(time + staticTime + restoreTime, () =>
            {
                type = TriggerEnemyType.DEFINE;
                foreach (var c in callBacks)
                {
                    c.EndAttack();
                }
            });
        }
    }

    public void ChangePlayerStatus(DataBase d)
    {
        // Applies only when the player has died while a cycle is in progress.
        if (GameStatus.Instance.GetPlayerStatus() == PlayerStatus.DEATH && type != TriggerEnemyType.DEFINE && headAttackInterfaceBase != null)
        {
            foreach (var c in callBacks)
            {
            }
        }
    }
}
