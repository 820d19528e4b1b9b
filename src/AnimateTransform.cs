using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Moves the transform by speedX and speedY units per second.
/// </summary>
public class APosition : MonoBehaviour
{
    public float speedX;
    public float speedY;

    void Update()
    {
        transform.position += new Vector3(speedX, speedY, 0) * Time.deltaTime;
    }
}

/// <summary>
/// Turns the transform by speedZ degrees per second.
/// </summary>
public class ARotation : MonoBehaviour
{
    public float speedZ;

    void Update()
    {
        transform.Rotate(new Vector3(0, 0, speedZ * Time.deltaTime));
    }
}

/// <summary>
/// Goes from the minimum to the maximum and back every 2 * time seconds.
/// </summary>
public abstract class APingPong : MonoBehaviour
{
    public float time = 1;
    private float nowTime;

    public void SetTime(float t)
    {
        time = t;
    }

    void Update()
    {
        nowTime += Time.deltaTime;
        float f = nowTime / time % 2;
        Apply(f > 1 ? 2 - f : f);
    }

    protected abstract void Apply(float f);
}

/// <summary>
/// Fades the alpha of the Image or sprite between minA and maxA.
/// </summary>
public class AColor : APingPong
{
    public float minA = 0.2f;
    public float maxA = 1;

    protected override void Apply(float f)
    {
        float a = minA + (maxA - minA) * f;
        Image image = GetComponent<Image>();
        if (image != null)
        {
            image.color = new Color(image.color.r, image.color.g, image.color.b, a);
        }
        else
        {
            SpriteRenderer sprite = GetComponent<SpriteRenderer>();
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, a);
        }
    }
}

/// <summary>
/// Scales between minScale and maxScale.
/// </summary>
public class AScale : APingPong
{
    public float minScale = 0.6f;
    public float maxScale = 1;

    protected override void Apply(float f)
    {
        float s = minScale + (maxScale - minScale) * f;
        transform.localScale = new Vector3(s, s, s);
    }
}
