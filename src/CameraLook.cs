/*
 * Turns the attached object from the cross-platform Horizontal and Vertical axes, adding to the
 * pitch and yaw in euler and clamping both each frame. Turn speed is the "speed" PlayerPrefs value
 * times 50, and Update reads it again whenever the time scale is not 1, so a change made while
 * paused takes effect on resume.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class CameraLook : MonoBehaviour{
	public UnityStandardAssets.CrossPlatformInput.Joystick joystick;
	public float speed;
	public Vector3 euler = Vector3.zero;
	public float xLimit = 80;
	public float yLimit = 80;
	public virtual void Start (  ){
		// A stored 0 counts as unset and is replaced by 0.5, which gives 25 degrees per second at
		// full axis.
		if(PlayerPrefs.GetFloat("speed") == 0){
			PlayerPrefs.SetFloat("speed",0.5f);
		}
		speed = PlayerPrefs.GetFloat("speed") * 50;
		transform.eulerAngles = euler;
	}

	public virtual void SetSpeed ( float sp  ){
	}

	public virtual void Update (  ){
		if(Time.timeScale == 1){
			var horizontal=UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Horizontal");
			var vertical=UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Vertical");
			euler.y = euler.y + (horizontal * speed * Time.deltaTime);
			euler.x = euler.x - (vertical * speed * Time.deltaTime);
			// Pitch is clamped unevenly: with xLimit 80 it runs from -80 to 55.
			euler.x = Mathf.Clamp(euler.x,-xLimit,xLimit - 25);
			euler.y = Mathf.Clamp(euler.y,-yLimit,yLimit);
			transform.eulerAngles = euler;
		}
		else {
			speed = PlayerPrefs.GetFloat("speed") * 50;
		}
	}
}
