using UnityEngine;

public class DEMO_SoundManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	// play click sound
	public void PlayClickSound()
	{
		// Needs an AudioSource on this GameObject; each call restarts its clip.
		GetComponent<AudioSource>().Play();
	}
}
