using UnityEngine;

/// <summary>
/// Scales the sprite so that it covers the camera's view.
/// </summary>
public class FullScreenSprite : MonoBehaviour
{
    public float pixelsPerUnit = 100;

    public void UpdateSize()
    {
        Sprite sprite = GetComponent<SpriteRenderer>().sprite;
        if (sprite == null || sprite.rect.width == 0 || sprite.rect.height == 0)
        {
            return;
        }
        float scale = Mathf.Max(Scale2D.cameraSize.x / (sprite.rect.width / pixelsPerUnit), Scale2D.cameraSize.y / (sprite.rect.height / pixelsPerUnit));
        transform.localScale = new Vector3(scale, scale, 1);
    }
}
