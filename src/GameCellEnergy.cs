/*
 * Moves a physics body in one of four directions and returns it to the pool once it leaves a
 * rectangle. Awake reads that rectangle from the "GameBounds" data when it exists, keeping the
 * inspector values otherwise, and Init runs each time the object is launched.
 */
using UnityEngine;

public class GameCellEnergy : MonoBehaviour
{
    public float speed = 50;

    SpriteRenderer sprite;

    public string textureName;

    public Vector3 minVec3;
    public Vector3 maxVec3;

    void Awake()
    {
        if (!sprite)
        {
            sprite = transform.GetComponent<SpriteRenderer>();
        }

        var gameBounds = DataManager.Instance.getData("GameBounds");

        if(gameBounds!=null)
        {
            minVec3 = gameBounds.GetVectorValue("min");
            maxVec3 = gameBounds.GetVectorValue("max");
        }
        
    }

    public void Init(int diraction)
    {
        // Velocity is zeroed so a reused object does not keep its old speed; direction 1 turns it
        // 90 degrees about z, so its up axis and push point along negative x.
        transform.GetComponent<Rigidbody>().velocity = Vector3.zero;
        transform.rotation = Quaternion.Euler(0, 0, diraction * 90);
        transform.GetComponent<Rigidbody>().AddForce(transform.up * speed);
    }

    void updateSprite()
    {
        sprite.sprite = LoadObjManager.Instance.GetLoadObj<Sprite>(string.Format("Textures/{0}", textureName));
    }

    public void SetColor(Color color)
    {
        sprite.color = color;
    }

    // Update is called once per frame
    void Update()
    {
        float x = transform.position.x;
        float y = transform.position.y;
        if (x < minVec3.x || x > maxVec3.x || y < minVec3.y || y > maxVec3.y)
        {
            GameObjManager.Instance.RecycleObj(transform.gameObject);
        }
    }
}
