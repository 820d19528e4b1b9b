using UnityEngine;

/// <summary>
/// Gives the sprite a random colour at start and on ResetColor.
/// </summary>
public class RandomColor : MonoBehaviour
{
    public SpriteRenderer sprite;

    void Start()
    {
        ResetColor();
    }

    public void ResetColor()
    {
        sprite.color = new Color(Random.value, Random.value, Random.value);
    }
}
