/*
 * Each frame casts a ray from the main camera through the screen centre, draws it yellow for 100
 * units in the editor, and puts moveThis at the centre pixel coordinates with z 200.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class CenterRaycast : MonoBehaviour{
	public GameObject moveThis;
	public virtual void Start (  ){
	}

	public virtual void Update (  ){
		var centerRay=Camera.main.ScreenPointToRay(new Vector3(Screen.width / 2,Screen.height / 2,0));
		moveThis.transform.position = new Vector3(Screen.width / 2,Screen.height / 2,200);
		UnityEngine.Debug.DrawRay(centerRay.origin,centerRay.direction * 100,Color.yellow);
	}
}
