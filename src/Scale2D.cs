using UnityEngine;

/// <summary>
/// The camera's view size in world units.
/// </summary>
public static class Scale2D
{
    public static Vector2 cameraSize;

    private static Camera camera;

    /// <summary>
    /// Null takes the main camera.
    /// </summary>
    public static void Init(Camera c)
    {
        camera = c;
        Update();
    }

    public static void Update()
    {
        Camera c = camera != null ? camera : Camera.main;
        cameraSize = new Vector2(c.orthographicSize * 2 * c.aspect, c.orthographicSize * 2);
    }
}
