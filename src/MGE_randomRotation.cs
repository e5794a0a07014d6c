/*
 * At Start, rotates its object once by random angles within plus or minus each axis maximum; by
 * default only Y turns, up to 360.
 */
using UnityEngine;

[System.Serializable]
public class MGE_randomRotation : MonoBehaviour {

	public float rotationMaxX;
	public float rotationMaxY=360;
	public float rotationMaxZ;
	public void Start () {
		float randomRotationX = Random.Range(-rotationMaxX,rotationMaxX);
		float randomRotationY = Random.Range(-rotationMaxY,rotationMaxY);
		float randomRotationZ = Random.Range(-rotationMaxZ,rotationMaxZ);
		this.transform.Rotate(randomRotationX,randomRotationY,randomRotationZ);
	}
}
