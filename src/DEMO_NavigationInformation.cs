/*
 * Holds the current, previous and next objects of a navigation step.
 */
using UnityEngine;

public class DEMO_NavigationInformation : MonoBehaviour {
	public GameObject currentEnableObject;
	public GameObject prevEnableObject;
	public GameObject nextEnableObject;
	// Use this for initialization
	void Start () {
		
	}
}
