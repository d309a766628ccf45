/*
 * Reports a crash through the car when the trailer hits an obstacle tag. This list includes
 * garadge but not crate or wall, unlike the car's own list.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Trailer : MonoBehaviour
{
	private Car carScript;
	
	// Use this for initialization
	public virtual void Awake () {
		carScript = GameObject.FindGameObjectWithTag("car").GetComponent<Car>();
	}
	
	public virtual void OnCollisionEnter (Collision col)
	{
		string curTag;
		curTag = col.gameObject.tag;
		if(curTag == "cone" || curTag == "baricade" || curTag == "fence" || curTag == "pole" || curTag == "garadge" || curTag == "block" || curTag == "pipe")
			carScript.Crashed();
	}		
}
