/*
 * Spawns a copy of the Generator prefab at this object's position and rotation each time NEW is
 * called; Start and Update do nothing.
 */
using UnityEngine;
using System;


[System.Serializable]
public class Enemy_Generator : MonoBehaviour
{
	public GameObject Generator;
	public int a = 0;
	public int b = 0;
	
	public virtual void  Start (){
		
		
	}
	
	public virtual void  Update (){
		
	}
	
	public virtual void  NEW (){
		Instantiate( Generator, transform.position, transform.rotation);		
		
			
	}
}
