/*
 * Each frame lowers the tint alpha by fadeSpeed per second; from 0.5 at speed 1 it reaches zero
 * after half a second.
 */
using UnityEngine;

[System.Serializable]
public class MGE_materialAlphaFader : MonoBehaviour {

	public float fadeSpeed=1;
	public float beginTintAlpha=0.5f;
	public Color myColor;
	public void Start () {

	}

	public void Update () {
		beginTintAlpha-=Time.deltaTime*fadeSpeed;
		this.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(myColor.r,myColor.g,myColor.b,beginTintAlpha));
	}
}
