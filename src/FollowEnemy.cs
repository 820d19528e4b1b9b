/*
 * Points a FollowingPlayer at target2 while a bait is active, and at target1 at start and after
 * the bait ends.
 */
using UnityEngine;
using DG.Tweening;

public class FollowEnemy : MonoBehaviour, BaitInterface
{
    public FollowingPlayer follow;

    public Transform target1;
    public Transform target2;

    public void StartTrigger(Transform t)
    {
        follow.target = target2;
    }
    public void EndTrigger()
    {
        follow.target = target1;
    }
    // Use this for initialization
    void Start()
    {
        follow.target = target1;
    }
}
