/*
 * Spawns a wave of cont enemies one at a time from six spawn points, picking the prefab by how
 * many remain compared with c.cont. start destroys every Enemy-tagged object, sends REStart to
 * plant and schedules NEW after 2 seconds. NEW spawns one enemy, lowers cont and schedules itself
 * again until cont reaches 0, with shorter delays as the wave runs down.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class control_enemy : MonoBehaviour{
	public GameObject Enemy_Generator;
	public GameObject Enemy_Generator1;
	public GameObject Enemy_Generator2;
	public GameObject Enemy_Generator3;
	public GameObject Enemy_Generator4;
	public GameObject Enemy_Generator5;
	public GameObject Generator;
	public GameObject plant;
	public GameObject select;
	public GameObject Generator2;
	public GameObject Generator3;
	public GameObject Generator0;
	public int cont;
	public int RandomValue;
	public Vector3 postion_shift;
	public virtual void start ( int co ){
		cont = co;
		c.cont = co;
		var enemies = GameObject.FindGameObjectsWithTag("Enemy");
		foreach (var enemy in enemies){
			Destroy(enemy);
		}
		plant.gameObject.SendMessage("REStart");
		// Cancelling first keeps an older NEW chain from running alongside the new one.
		CancelInvoke();
		Invoke("NEW",2);
	}

	public virtual void starts (  ){
		CancelInvoke();
		Invoke("NEW",2);
	}

	public virtual void NEW (  ){
		// With c.cont 10: cont above 5 picks Generator0, above 4 Generator, above 2 Generator2,
		// and otherwise Generator3.
		if(c.cont*0.5f < cont){
			select = Generator0;
			postion_shift = Vector3.zero;
		}
		else if(c.cont*0.4f < cont){
			select = Generator;
			postion_shift = Vector3.zero;
		}
		else if(c.cont*0.2f < cont){
			select = Generator2;
			postion_shift = Vector3.zero;
		}
		else {
			select = Generator3;
			// Because the shift is subtracted, Generator3 spawns land 150 units further along
			// positive z.
			postion_shift = new Vector3(0,0,-150);
		}
		// The integer Range excludes 7, so Ran is 1 to 6 and each call spawns exactly one enemy.
		var Ran = UnityEngine.Random.Range(1,7);
		if(Ran == 5){
			GameObject.Instantiate(select,Enemy_Generator.gameObject.transform.position - postion_shift,Enemy_Generator.gameObject.transform.rotation);
		}
		else if(Ran == 4){
			GameObject.Instantiate(select,Enemy_Generator1.gameObject.transform.position - postion_shift,Enemy_Generator1.gameObject.transform.rotation);
		}
		else if(Ran == 3){
			GameObject.Instantiate(select,Enemy_Generator2.gameObject.transform.position - postion_shift,Enemy_Generator2.gameObject.transform.rotation);
		}
		else if(Ran == 2){
			GameObject.Instantiate(select,Enemy_Generator3.gameObject.transform.position - postion_shift,Enemy_Generator3.gameObject.transform.rotation);
		}
		else if(Ran == 1){
			GameObject.Instantiate(select,Enemy_Generator4.gameObject.transform.position - postion_shift,Enemy_Generator4.gameObject.transform.rotation);
		}
		else if(Ran == 6){
			GameObject.Instantiate(select,Enemy_Generator5.gameObject.transform.position - postion_shift,Enemy_Generator5.gameObject.transform.rotation);
		}
		--cont;
		if(cont == 0){
			CancelInvoke();
		}
		else if(c.cont*0.7f < cont){
			Invoke("NEW",6);
		}
		else if(c.cont*0.35f < cont){
			Invoke("NEW",4);
		}
		else {
			Invoke("NEW",3);
		}
	}
}
