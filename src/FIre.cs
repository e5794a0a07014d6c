/*
 * Periodically raycasts backward from this object and, on a Player-tagged hit, spawns effects and
 * sends a "GUL" amount to the "Panel" object that depends on which named collider was struck. The
 * range grows with c.cont, and an optional rocket shot uses a longer base range.
 */
using UnityEngine;

[System.Serializable]
public class FIre : MonoBehaviour{
	
	private RaycastHit hit;
	private float cooldown;
	private float changeCooldown;
	
	public GameObject rockpelce;
	public GameObject muzzleEffectRock;
	public GameObject Impact;
	public GameObject VABRATION;

	public GameObject muzzleEffect;
	public Vector3 fwd;
	public GameObject cartridgeEffectPlace;
	public GameObject GUL1;
	
	public int fire_range = 60;
	public AudioSource effe;
	
	
	public virtual void  Start (){
		
		if(fire_range < 20)
			fire_range = 60;
		
		GUL1 = GameObject.Find("Panel");
		
		VABRATION = GameObject.FindGameObjectWithTag("GameController");
		
		// Random.Range with ints excludes the maximum, so the first shot and the interval are each
		// 3 or 4 seconds, fixed once at start.
		InvokeRepeating("Fire",Random.Range(3,5),Random.Range(3,5));
		
		// Rockets are scheduled only when a rocket effect is assigned, every 6 or 7 seconds.
		if(muzzleEffectRock != null)
			InvokeRepeating("Rocket",Random.Range(6,8),Random.Range(6,8));
		
		
	}
	
	public virtual void  Update (){
		int f_rang = (int) ((c.cont*1.5f) + fire_range);
		
	   	fwd = transform.TransformDirection (Vector3.back);
        Debug.DrawRay (transform.position, fwd * f_rang, Color.yellow);
		
		
	}
	
	
	public virtual void  Fire (){
		
		
		// Range is c.cont times 1.5 plus fire_range, truncated to int: with c.cont 10 and
		// fire_range 60 it is 75.
		int f_rang = (int) ((c.cont*1.5f) + fire_range);
		
	   	fwd = transform.TransformDirection (Vector3.back);
        Debug.DrawRay (transform.position, fwd * f_rang, Color.yellow);
		
		if( Physics.Raycast( transform.position, fwd, out hit, f_rang  ) ){
			
			if (hit.collider.gameObject.tag == "Player"){
			
				
				Instantiate(Impact, transform.position, transform.rotation);
				
				GameObject effect = Instantiate(muzzleEffect,hit.point, Quaternion.Euler(new Vector3(270,0,0)));
				
				
				effe = effect.GetComponent<AudioSource>();
				// Each named collider pair gets its own amount and volume scale, e.g. "Cube (11)"
				// sends 0.2 and cuts the sound to a fifth; an unmatched name still spawns the
				// effect but sends nothing.
				if(hit.collider.gameObject.name ==  "Cube (10)" || hit.collider.gameObject.name ==  "Cube (9)" ) 
				{
					GUL1.SendMessage("GUL",6); 
					effe.volume = effe.volume*0.8f;
				}
				
				else if (hit.collider.gameObject.name == "Cube (8)" || hit.collider.gameObject.name ==  "Cube (6)")
				{
					GUL1.SendMessage("GUL",8);
					effe.volume = effe.volume*0.6f;
				}
				
				else if (hit.collider.gameObject.name ==  "Cube (5)" || hit.collider.gameObject.name ==  "Cube (7)")
				{
					GUL1.SendMessage("GUL",0.4f);
					effe.volume = effe.volume*0.4f;
				}
				
				else if (hit.collider.gameObject.name ==  "Cube (11)" || hit.collider.gameObject.name ==  "Cube (12)")
				{
					GUL1.SendMessage("GUL",0.2f);
					effe.volume = effe.volume*0.2f;
				}
	
				else if (hit.collider.gameObject.name ==  "player")
				{
					// A hit on the collider named "player" vibrates the device and plays the
					// GameController object's animation.
					Handheld.Vibrate();
					VABRATION.GetComponent<Animation>().Play();
					GUL1.SendMessage("GUL",1);
					effe.volume = effe.volume*1;
				}
				
			}
		}
		
	}
	
	
	public virtual void  Rocket (){
		
		int f_rang = (int) ((c.cont*1.5f) + 100);
		
	   	fwd = transform.TransformDirection (Vector3.back);
        Debug.DrawRay (transform.position, fwd * f_rang, Color.yellow);
		
		if( Physics.Raycast( transform.position, fwd, out hit, f_rang  ) ){
			
			if (hit.collider.gameObject.tag == "Player"){
			
			// The rocket effect spawns at rockpelce rather than at the hit point.
			Instantiate(muzzleEffectRock, rockpelce.transform.position ,rockpelce.transform.rotation);
				
			}
		}
		
		
	}
		

}
