using UnityEngine;

/// <summary>
/// Looks at its target every frame; RestoreTarget goes back to the target it was given.
/// </summary>
public class Eye : MonoBehaviour
{
    public Transform target;
    private Transform nowTarget;

    void Awake()
    {
        nowTarget = target;
    }

    public void SetTarget(Transform t)
    {
        nowTarget = t;
    }

    public void RestoreTarget()
    {
        nowTarget = target;
    }

    void Update()
    {
        if (nowTarget != null)
        {
            transform.right = nowTarget.position - transform.position;
        }
    }
}
