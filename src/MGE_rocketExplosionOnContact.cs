/*
 * Box colliders are enabled one second after Start; an Enemy entering the trigger then gets 100
 * damage and an unparented explosion, while this object loses its Rigidbody and is destroyed a
 * second later.
 */
using UnityEngine;

[System.Serializable]
public class MGE_rocketExplosionOnContact : MonoBehaviour {

	public GameObject createThis;
	public void Start () {
	
		Invoke("EnableColliders",1);
	}

	public void Update () {
	
	}

	public void OnTriggerEnter (Collider other) {
		if(other.gameObject.tag=="Enemy"){
	
			other.gameObject.SendMessage("ApplyDamage",100);
			GameObject explosion = Instantiate(createThis,this.transform.position,this.transform.rotation);
			explosion.transform.parent = null;
			Destroy(this.gameObject.GetComponent<Rigidbody>());
			Destroy(this.gameObject,1);
		}
	}
	public void EnableColliders()
	{
		BoxCollider[] box;
		box=this.gameObject.GetComponents<BoxCollider>();
		for(int i=0;i<box.Length;i++)
		{
	  		box[i].enabled=true;
		}
		
	}
}
