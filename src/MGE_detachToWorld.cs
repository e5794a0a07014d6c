/*
 * Unparents its object at Start so it no longer follows a parent.
 */
using UnityEngine;

[System.Serializable]
public class MGE_detachToWorld : MonoBehaviour {
	public void Start () {
		this.transform.parent = null;
	}
}
