/*
 * Every 2 to 4 seconds, raycasts forward from this object and, when a Player-tagged collider is
 * hit, spawns effects and sends a "GUL" amount to the "Panel" object chosen by the collider's
 * name. The range is c.cont times 1.5 plus 60, so c.cont 20 gives 90.
 */
using UnityEngine;
[System.Serializable]
public class FIrehumvee : MonoBehaviour{
	
	private RaycastHit hit;
	private float cooldown;
	private float changeCooldown;
	
	public GameObject Impact;
	public GameObject VABRATION;
	public GameObject muzzleEffect;
	public Vector3 fwd;
	public GameObject cartridgeEffectPlace;
	public GameObject GUL1;
	
	public AudioSource effe;
	
	
	public virtual void  Start (){
		
		GUL1 = GameObject.Find("Panel");
		
		VABRATION = GameObject.FindGameObjectWithTag("GameController");
		
		
		InvokeRepeating("Fire",Random.Range(2,5),Random.Range(2,5));
		
		
	}
	
	public virtual void  Update (){
		
		int f_rang = (int) ((c.cont*1.5f)+ 60);
	   	// Draws a debug ray only; it mirrors the range and direction Fire uses.
	   	fwd = transform.TransformDirection (Vector3.forward);
        Debug.DrawRay (transform.position, fwd * f_rang, Color.yellow);
		
		
	}
	
	
	public virtual void  Fire (){
		int f_rang = ( int)((c.cont*1.5f)+ 60);
	   	fwd = transform.TransformDirection (Vector3.forward);
        Debug.DrawRay (transform.position, fwd * f_rang, Color.yellow);
		
		if( Physics.Raycast( transform.position, fwd, out hit, f_rang  ) ){
			
			if (hit.collider.gameObject.tag == "Player"){
			
			Instantiate(Impact, transform.position, transform.rotation);
				
				
			// The effect is placed at the struck object's origin with no rotation, not at the
			// exact hit point.
			GameObject effect = Instantiate(muzzleEffect, hit.collider.gameObject.transform.position , Quaternion.identity);
			effe = effect.GetComponent<AudioSource>();
				
				
			// Amounts here are smaller than in FIre, e.g. 0.4 for "Cube (10)" or "Cube (9)", while
			// volume scales the same way.
			if(hit.collider.gameObject.name ==  "Cube (10)" || hit.collider.gameObject.name ==  "Cube (9)" )
			{
				GUL1.SendMessage("GUL",0.4f);
				effe.volume = effe.volume*0.8f;
			}
			
			else if (hit.collider.gameObject.name == "Cube (8)" || hit.collider.gameObject.name ==  "Cube (6)")
			{
				GUL1.SendMessage("GUL",0.3f);
				effe.volume = effe.volume*0.6f;
				
			}
			
			else if (hit.collider.gameObject.name ==  "Cube (5)" || hit.collider.gameObject.name ==  "Cube (7)")
			{
				GUL1.SendMessage("GUL",0.2f);
				effe.volume = effe.volume*0.4f;
			}
			
			else if (hit.collider.gameObject.name ==  "Cube (11)" || hit.collider.gameObject.name ==  "Cube (12)")
			{
				GUL1.SendMessage("GUL",0.1f);
				effe.volume = effe.volume*0.2f;
			}
				
			else if (hit.collider.gameObject.name ==  "Cube (4)")
			{
				
				// "Cube (4)" is the only name that vibrates the device and plays the
				// GameController animation.
				Handheld.Vibrate();
				VABRATION.GetComponent<Animation>().Play();
				GUL1.SendMessage("GUL",0.5f);
				effe.volume = effe.volume*1;
				
			}
			}

		}
		
	}
	
	
		

}
