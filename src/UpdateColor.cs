/*
 * Fades a white UI graphic or sprite in from startA toward maxA by adding changeA each frame; the
 * UI graphic is used if both are set.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateColor : MonoBehaviour
{
    public float maxA = 0.8f;
    public float changeA = 0.01f;
    public float startA = 0.3f;
    public MaskableGraphic mg;
    public SpriteRenderer spriteRenderer;

    // Use this for initialization
    void Start()
    {
        if (mg != null)
        {
            mg.color = new Color(1, 1, 1, startA);
        }
        else if (spriteRenderer != null)
        {
            spriteRenderer.color = new Color(1, 1, 1, startA);

        }
    }

    // Update is called once per frame
    void Update()
    {
        if (mg != null)
        {
            // The step is per frame, so fade speed follows frame rate: with 0.3, 0.01 and 0.8 it
            // takes about 50 frames, and the last step may pass maxA slightly.
            if (mg.color.a < maxA)
            {
                mg.color = new Color(1, 1, 1, mg.color.a + changeA);
            }
        }
        else if (spriteRenderer != null)
        {
            if (spriteRenderer.color.a < maxA)
            {
                spriteRenderer.color = new Color(1, 1, 1, spriteRenderer.color.a + changeA);
            }
        }
    }
}
