/*
 * When a collider tagged Enemy enters this trigger, sends it the rotatio message, then prints a
 * line.
 */
using UnityEngine;

[System.Serializable]
public class ENAMY_START : MonoBehaviour {
	public float rotat=50;
	public GameObject Enmy_run;
	public void Start () {
	
	}
	public void OnTriggerEnter(Collider col){
		if(col.gameObject.tag=="Enemy")
		col.gameObject.SendMessage("rotatio");
		print("done");
	}
	
}
