using UnityEngine;

/// <summary>
/// Moves toward its target at speed units per second.
/// </summary>
public class FollowingPlayer : MonoBehaviour
{
    public Transform target;
    public float speed = 5;

    void Update()
    {
        if (target != null)
        {
            transform.position = Vector3.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
        }
    }
}
