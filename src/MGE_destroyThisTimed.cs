/*
 * Destroys its own game object destroyTime seconds after Start runs.
 */
using UnityEngine;

[System.Serializable]
public class MGE_destroyThisTimed : MonoBehaviour {
	public float destroyTime = 5;
	public void Start () {
		Destroy(this.gameObject,destroyTime);
	}

	public void Update () {
	}
}
