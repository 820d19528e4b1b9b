using UnityEngine;

/// <summary>
/// A 2D camera kept inside its bounds.
/// </summary>
public class TouchMoveCamera2D : MonoBehaviour
{
    public Vector2 min = new Vector2(-100, -100);
    public Vector2 max = new Vector2(100, 100);

    public void UpdatePosition()
    {
        Vector3 p = transform.position;
        transform.position = new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), p.z);
    }
}
