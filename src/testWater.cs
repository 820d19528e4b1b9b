/*
 * On start, makes 50 copies of o under o's parent, each shifted by a random amount from 0 to 1 on
 * every axis.
 */
using UnityEngine;

public class testWater : MonoBehaviour {
    public GameObject o;
	// Use this for initialization
	void Start () {
		for(int i = 0; i < 50; i++)
        {
            GameObject g = Instantiate(o, o.transform.parent);
            g.transform.position = new Vector3(g.transform.position.x + Random.value, g.transform.position.y + Random.value, g.transform.position.z + Random.value);
        }
	}
	
}
