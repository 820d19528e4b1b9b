using UnityEngine;

public class testMove : MonoBehaviour {
    public int i=5;
    public Rigidbody2D rb2d;
    void Start () {
		
	}
	
	void FixedUpdate () {
        // Only left input acts here, and it sets x velocity to -i.
        if(Input.GetAxisRaw("Horizontal")<0){
            rb2d.velocity = new Vector2(-i, rb2d.velocity.y);
        }

    }
}
