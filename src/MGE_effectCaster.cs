/*
 * Aims and fires from the screen centre. Each frame a ray from the main camera's centre moves the
 * moveThis marker to the hit point, turns this object to face it, and shows crosser1 instead of
 * crosser while an Enemy or Gift is under it. Fire and Rocket set the shared FIRE string and
 * muzzleEffectSelected, which Update reads to deal damage and spawn effects once cooldown runs
 * out. Keys cycle the muzzle, impact and cartridge indexes and their labels.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.UI;

[System.Serializable]
public class MGE_effectCaster : MonoBehaviour {

	public GameObject moveThis;
	private RaycastHit hit;
	public GameObject rockpelce;
	public GameObject crosser;
	public GameObject crosser1;
	public GameObject muzzleEffectPlace;
	public GameObject cartridgeEffectPlace;
	public GameObject[] muzzleEffect;
	public GUIText guiMuzzleFireText;
	public Text ROCKETTXT;
	private int muzzleEffectSelected;
	public int rock=10;
	public GameObject[] cartridgeEffect;
	public GUIText guiCartridgeEffectText;
	private int cartridgeEffectSelected;
	
	private float cooldown;
	private float changeCooldown;
	/// <summary>
	/// Only the exact value "Fire" means firing; every other value, such as "ire", means idle.
	/// </summary>
	public string FIRE="ire";
	public GameObject[] impactEffect;
	public GUIText guiImpactEffectText;
	public LayerMask myLayerMask;
	private float rndNr;
	private int impactEffectSelected;
	public Joystick joystick;
	public void Start()
	{
		FIRE="ire";
	}
	public void RocketADD()
	{
		rock+=3;
		ROCKETTXT.text=""+rock;
	}
	public void Rocket () {
		
		// Only acts while time runs at normal speed, so input during a pause or slow motion is
		// ignored.
		if(Time.timeScale==1){
			if(rock>0){
				rock-=1;
				ROCKETTXT.text=""+rock;
				FIRE="Fire";
				// Index 6 picks the rocket muzzle effect, so muzzleEffect needs at least seven
				// entries.
				muzzleEffectSelected=6;
			}
			else
			{
				FIRE="ire";
			}
		}
	}
	
	public void roccont(int co)
	{
		// Example: co 20 gives 5 + round(3) = 8 rockets, co 10 gives 5, co 0 gives 5 + round(-3) =
		// 2.
		rock=(int)(5+Mathf.Round((co-10)*0.3f));
		print(rock);
		ROCKETTXT.text=""+rock;
	}
	public void ResetFireState()
	{
		FIRE="ire";
	}
	public void Fire () {
		
		if(Time.timeScale==1){
			muzzleEffectSelected=0;
			// Gun fire stays on, repeating each time cooldown runs out, until ResetFireState
			// clears FIRE.
			FIRE="Fire";
		}
	}


	public void Update () {
		//Cooling down primary
		if(cooldown>0)
		{
			cooldown-=Time.deltaTime;
		}
		
		//Cooling down secondary
		if(changeCooldown>0)
		{
			changeCooldown-=Time.deltaTime;
		}
		Ray ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width/2, Screen.height/2,0));
		
		//Check for impact
		if(Physics.Raycast(ray,out hit))
		{
	
			moveThis.transform.position=hit.point;
			moveThis.transform.rotation=hit.collider.gameObject.transform.rotation;
			this.transform.LookAt(moveThis.transform);
	
			if(hit.collider.gameObject.tag=="Enemy"||hit.collider.gameObject.tag=="Gift"){
				crosser.active=false;
			
				crosser1.active=true;
				}
			else{
				crosser1.active=false;
			
				crosser.active=true;
			} 
			if(hit.collider.gameObject.tag=="Enemy"||hit.collider.gameObject.tag=="Gift")
			
				if (FIRE=="Fire" && cooldown <=0 &&muzzleEffectSelected<1)
				{
			
					hit.collider.gameObject.SendMessage("ApplyDamage",5f);
			
				}
				
			moveThis.transform.position=hit.point;
			moveThis.transform.rotation=hit.collider.gameObject.transform.rotation;
			this.transform.LookAt(moveThis.transform);
		}
		else
		{
			crosser1.active=false;
			
				crosser.active=true;
		}
		
		//Fire
		if(FIRE=="Fire" && cooldown <=0)
		{
			GameObject effect;
			if(muzzleEffectSelected==0)
			{
				effect=Instantiate(muzzleEffect[muzzleEffectSelected],muzzleEffectPlace.transform.position, muzzleEffectPlace.transform.rotation);
				Instantiate(impactEffect[impactEffectSelected],moveThis.transform.position, moveThis.transform.rotation);
			}
			else
			{
				 // The rocket spawns at rockpelce and clears FIRE, so each Rocket call fires one
				 // rocket.
				 effect=Instantiate(muzzleEffect[muzzleEffectSelected],rockpelce.transform.position, rockpelce.transform.rotation);
				FIRE="ire";
			}
			
			effect.transform.parent = muzzleEffectPlace.transform;
           	
           	// Adds rather than sets, so overshoot carries over: cooldown at -0.02 becomes 0.28 and
           	// the next shot comes slightly sooner.
           	cooldown+=0.3f;
		}
		
	
		//Switch muzzle fire
		if(Input.GetKeyDown("w") && changeCooldown<=0)
		{

			muzzleEffectSelected++;

			// Wraps around: with seven effects, index 6 plus one goes back to 0, and s takes 0
			// back to 6.
			if(muzzleEffectSelected>muzzleEffect.Length-1)
			{
				muzzleEffectSelected=0;
			}

			
  			guiMuzzleFireText.text = muzzleEffect[muzzleEffectSelected].name;
  			// Blocks any further effect switch for 0.1 s.
  			changeCooldown=0.1f;
		}
		if(Input.GetKeyDown("s") && changeCooldown<=0)
		{

			muzzleEffectSelected--;

			if(muzzleEffectSelected<0)
			{
				muzzleEffectSelected=muzzleEffect.Length-1;
			}
  			
  			guiMuzzleFireText.text = muzzleEffect[muzzleEffectSelected].name;
  			changeCooldown=0.1f;
		}
		
		
		//Switch impact fire
		if(Input.GetKeyDown("e") && changeCooldown<=0)
		{

			impactEffectSelected++;

			if(impactEffectSelected>impactEffect.Length-1)
			{
				impactEffectSelected=0;
			}

			
  			guiImpactEffectText.text = impactEffect[impactEffectSelected].name;
  			changeCooldown=0.1f;
		}
		if(Input.GetKeyDown("d") && changeCooldown<=0)
		{

			impactEffectSelected--;

			if(impactEffectSelected<0)
			{
				impactEffectSelected=impactEffect.Length-1;
			}
  			
  			guiImpactEffectText.text = impactEffect[impactEffectSelected].name;
  			changeCooldown=0.1f;
		}
		
		
		
		
		//Switch Cartridge Fire
		if(Input.GetKeyDown("r") && changeCooldown<=0)
		{
			
			cartridgeEffectSelected++;

			if(cartridgeEffectSelected>cartridgeEffect.Length-1)
			{
				cartridgeEffectSelected=0;
			}

			
  			guiCartridgeEffectText.text = cartridgeEffect[cartridgeEffectSelected].name;
  			changeCooldown=0.1f;
		}
		if(Input.GetKeyDown("f") && changeCooldown<=0)
		{
			
			cartridgeEffectSelected--;

			if(cartridgeEffectSelected<0)
			{
				cartridgeEffectSelected=cartridgeEffect.Length-1;
			}
  			
  			guiCartridgeEffectText.text = cartridgeEffect[cartridgeEffectSelected].name;
  			changeCooldown=0.1f;
		}
	}
}
