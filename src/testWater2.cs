/*
 * Each K key press spawns a copy of o under o's parent at this object's position and pushes it
 * upward with force t.
 */
using UnityEngine;

public class testWater2 : MonoBehaviour
{
    public GameObject o;
    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < 50; i++)
        {
        }
    }

    public float t = 5;
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.K))
        {
            GameObject g = Instantiate(o, o.transform.parent);
          
            g.transform.position = transform.position;
            // The copy must carry a 3D Rigidbody, and the force uses the default force mode.
            g.GetComponent<Rigidbody>().AddForce(new Vector3(0,t,0));
        }
    }
}
