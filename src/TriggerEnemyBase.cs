using UnityEngine;

/// <summary>
/// DEFINE is the idle state that a trap returns to after its cycle.
/// </summary>
public enum TriggerEnemyType
{
    DEFINE,
    ATTACK,
    STATIC,
    DISINTERGRATE,
    BAIT
}

public static class PlayerStatus
{
    public const int DEATH = 0;
}

public interface BaitInterface
{
    void StartTrigger(Transform t);
    void EndTrigger();
}

public interface HeadAttackInterface
{
    void StartAttack(Transform t);
    void EndAttack();
}

/// <summary>
/// A trap: whatever enters its trigger is handed to Trigger.
/// </summary>
public class TriggerEnemyBase : MonoBehaviour
{
    public TriggerEnemyType type = TriggerEnemyType.DEFINE;

    public virtual void Trigger(Collider2D collider)
    {
    }

    protected virtual void OnTriggerEnter2D(Collider2D collider)
    {
        Trigger(collider);
    }

    protected virtual void OnTriggerStay2D(Collider2D collider)
    {
    }

    protected virtual void OnTriggerExit2D(Collider2D collider)
    {
    }
}
