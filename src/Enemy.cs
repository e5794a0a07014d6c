/*
 * Keeps an enemy at a fixed height, turns it to face "player" every ten seconds, and sends "ray1"
 * to itself while the player is within distanc. Taking enough damage, or touching a Player-tagged
 * trigger, spawns effects at Turret, reports "Tanker" to the "Panel" object and destroys the
 * enemy, with speed used to make that happen only once.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Enemy : MonoBehaviour
{
	
	/// <summary>
	/// Holds remaining health, not damage dealt: ApplyDamage subtracts from it, so 50 minus a 30
	/// hit leaves 20 and the enemy survives.
	/// </summary>
	public float damage = 50;
	public GameObject impactEffect;
	public GameObject smokeDense;
	
	public GameObject Turret;
	
	public GameObject player;
	public GameObject GUL;
	
	public float y =6;
	public float distanc = 60;
	
	
	public float speed = 6.0f;
	public float jumpSpeed = 8.0f;
	public float gravity = 20.0f;
	
	private Vector3 moveDirection = Vector3.zero;
	
	public Transform target;
	public virtual void  Start (){
		player = GameObject.Find("player");
		GUL = GameObject.Find("Panel");
		rotatio();
		
	}
	
	public virtual void  Update (){
		
        // Pins the height to y every frame, overriding any vertical motion.
        Vector3 pos = transform.position;
        pos.y = y;
        transform.position = pos;
		
		float dist = Vector3.Distance(player.transform.position, transform.position);
		if( dist >=distanc){
		}
		else{
			gameObject.SendMessage("ray1");
			
		}
	
	}
	
	
	public virtual void  ApplyDamage ( float  amount  ){
		damage -= amount;
		GUL.SendMessage("score1");
		if(damage > 0 )
			return;
		
		Instantiate(impactEffect, Turret.transform.position, Turret.transform.rotation);
		Instantiate(smokeDense, Turret.transform.position, smokeDense.transform.rotation);
		
		
		// speed doubles as an alive flag: it is zeroed after the first death, so later hits still
		// spawn effects but never repeat the destruction or the "Tanker" report.
		if(speed>0)
		{

			if(Turret != null)
				Destroy(Turret,1);

			GUL.SendMessage("Tanker",1);
				
			
			Destroy(gameObject.GetComponent<Rigidbody>());
			if(gameObject != null)
				Destroy(gameObject,2.5f);

			speed =0;
		}		
			
		
		// Resets health to 110, so a further 110 must be dealt before the effects spawn again.
		damage = 110;
	}
	
	public virtual void  rotatio (){
		Vector3 targetPos = player.transform.position - transform.position;
		Quaternion lookRotation = Quaternion.LookRotation(targetPos);
		transform.rotation = lookRotation; 
		// Re-schedules itself, so the facing updates in ten-second steps rather than smoothly.
		Invoke("rotatio", 10);
		
	}
	public virtual void OnTriggerEnter(Collider other){

		if (other.gameObject.tag == "Player")
		{
				
			GUL.SendMessage("GUL",3);

			Instantiate(impactEffect, Turret.transform.position, Turret.transform.rotation);
			Instantiate(smokeDense, Turret.transform.position, smokeDense.transform.rotation);
		
		
			if(speed>0)
			{

				if(Turret != null)
					Destroy(Turret,0.2f);

				GUL.SendMessage("Tanker",1);
				
			
				Destroy(gameObject.GetComponent<Rigidbody>());
				if(gameObject != null)
					Destroy(gameObject,1);

				speed =0;
			}		
			
		
			damage = 110;
  	}
		
	}
}
