using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

// This is a setup of GA FREE for fade in, delay and fade out after
public class GA_FREE_Demo00 : MonoBehaviour
{
	void Awake()
	{
		// Important to allow user to trigger the anims for next GUI, 
		if (enabled)
		{
			// Auto animation is turned off so this script plays the in and out animations itself.
			GUIAnimSystemFREE.Instance.m_AutoAnimation = false;
		}
	}

	void Start()
	{
		StartCoroutine(ShowText(1.0f));
	}

	// Update is called once per frame
	void Update()
	{
	}

	/// <summary>
	/// The panel always shows for 3 s. Delay only sets the wait after the out animation, e.g. 1.0
	/// gives 0.5 s.
	/// </summary>
	IEnumerator ShowText(float Delay)
	{
		// --------------------------------------------------------------------
		// Initial in animation when level loaded
		// --------------------------------------------------------------------
		GameObject go = GameObject.Find("Panel (Middle Center)");
		// If no panel has this exact name, the animations are skipped but the next scene still
		// loads.
		if (go)
			GUIAnimSystemFREE.Instance.PlayInAnims(go.transform, true);

		yield return new WaitForSeconds(3.0f);

		// --------------------------------------------------------------------
		// Out animation
		// --------------------------------------------------------------------
		if (go)
			GUIAnimSystemFREE.Instance.PlayOutAnims(go.transform, true);

		// wait until out anim done	
		yield return new WaitForSeconds(Delay / 2);

		// --------------------------------------------------------------------
		// Level complete, then load next level
		// --------------------------------------------------------------------
		SceneManager.LoadScene("GA FREE - Demo01 (960x600px)");
	}
}
