/*
 * Component that only holds two object references and a private flag, initially false.
 */
using UnityEngine;
using UnityEngine.UI;
using Steamworks;
using DG.Tweening;

public class Achievement : MonoBehaviour {
	public GameObject target;
    public GameObject textObj;
	private bool isInit=false;
}
