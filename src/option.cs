/*
 * Binds a Scrollbar to the "speed" PlayerPrefs value and writes it back every frame, while GoBack
 * hides manu2 and shows manu1.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class option : MonoBehaviour{
	public GameObject manu1;
	public GameObject manu2;
	public Scrollbar Scrollbar;
	public virtual void Start (  ){
		Scrollbar.value = PlayerPrefs.GetFloat("speed");
	}

	public virtual void Update (  ){
		// CameraLook would treat a stored 0 as unset, so the lowest value kept is 0.01.
		if(Scrollbar.value == 0){
			Scrollbar.value = 0.01f;
		}
		PlayerPrefs.SetFloat("speed",Scrollbar.value);
	}

	public virtual void GoBack (  ){
		manu2.active = false;
		manu1.active = true;
	}
}
