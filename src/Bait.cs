/*
 * A trigger enemy that plays an optional sound when touched while idle. It also switches to the
 * BAIT state and tells every BaitInterface on a chosen transform to start, then steps through
 * STATIC, ATTACK and back to DEFINE on timers, ending the callbacks at the last step. It listens
 * for game status changes so that the callbacks are ended early if the player dies during a cycle.
 */
using UnityEngine;

public class Bait : TriggerEnemyBase {
    public AudioStatusBase music;

    public Transform baitInterfaceBase;
    public BaitInterface[] callBacks;
    public float time = 0;
    public float restoreTime = 0;
    public float staticTime = 0;


    void Awake()
    {
        if (baitInterfaceBase != null)
        {
            // Collects every BaitInterface component on the base object; with no base set,
            // callBacks is left as assigned.
            callBacks = baitInterfaceBase.GetComponents<BaitInterface>();
        }
        // Paired with the Unbind in OnDestroy, so the binding lasts exactly as long as this
        // object.
        GameStatus.Instance.gameStatusData.Bind(ChangePlayerStatus);
    }
    void OnDestroy()
    {
        GameStatus.Instance.gameStatusData.Unbind(ChangePlayerStatus);
    }
    public override void Trigger(Collider2D collider)
    {
        // Only an idle bait with a base starts a cycle, so touches during a cycle are ignored.
        if (type == TriggerEnemyType.DEFINE && baitInterfaceBase != null)
        {
            
            if (music != null)
            {
                music.play();
            }
            type = TriggerEnemyType.BAIT;

            foreach(var c  in callBacks)
            {
                c.StartTrigger(transform);
            }
            // All delays count from this moment, not from each other: time 1, staticTime 2 and
            // restoreTime 3 give STATIC at 1s, ATTACK at 3s and DEFINE at 6s.
            Timer.Instance.DelayInvoke(time, () =>
            {
                type = TriggerEnemyType.STATIC;

            });
            Timer.Instance.DelayInvoke(time + staticTime, () =>
            {
                type = TriggerEnemyType.ATTACK;

            });
            Timer.Instance.DelayInvoke(time + staticTime + restoreTime, () =>
            {
                type = TriggerEnemyType.DEFINE;
                foreach (var c in callBacks)
                {
                    c.EndTrigger();
                }
            });
        }
    }

    public void ChangePlayerStatus(DataBase d)
    {
        // On player death during a cycle the callbacks end at once, while the state still runs out
        // on the timers.
        if (GameStatus.Instance.GetPlayerStatus() == PlayerStatus.DEATH && type != TriggerEnemyType.DEFINE && baitInterfaceBase != null)
        {
            foreach (var c in callBacks)
            {
                c.EndTrigger();
            }
        }
    }
}
