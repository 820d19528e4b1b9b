/*
 * Randomises a star on Start. Rotation slows by up to 20%, and AColor (when present) and AScale
 * get a time between one and two times their base, both from the same random factor. A random
 * sprite goes on the Image or else the SpriteRenderer. For sprite indices 2 and 8, rotation stops
 * and the star gets a random fixed angle instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class Star : MonoBehaviour
{
    private AColor aColor;
    private AScale aScale;
    private ARotation aRotetion;
    public Sprite[] Sprites;
    // Use this for initialization
    void Start()
    {
        aColor = GetComponent<AColor>();
        aScale = GetComponent<AScale>();
        aRotetion = GetComponent<ARotation>();
        float a = Random.value;
        aRotetion.speedZ -= aRotetion.speedZ * Random.value * 0.2f;
        if(aColor != null)
        aColor.SetTime(a * aColor.time + aColor.time);
        aScale.SetTime(a * aScale.time + aScale.time);
        // Random.value can be 1, which would index one past the end; with 9 sprites that gives 9,
        // clamped to 8.
        int t = System.Math.Min(Mathf.FloorToInt(Sprites.Length * Random.value), Sprites.Length - 1);
        
        Image image = transform.GetComponent<Image>();
        if(image != null)
        {
            image.sprite = Sprites[t];
        }else
        {
            transform.GetComponent<SpriteRenderer>().sprite = Sprites[t];
        }
        if(t == 2 || t == 8)
        {
            aRotetion.speedZ = 0;
            transform.Rotate(new Vector3(0, 0, Random.value * 360));
        }
    }

}
