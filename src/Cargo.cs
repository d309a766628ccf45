/*
 * Lowers the load's center of mass. It reports lost cargo to the car on contact with anything not
 * tagged trailer or crate, which stops the drive through lostObj.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Cargo : MonoBehaviour {
	
	private Car carScript;
	
	// Use this for initialization
	public virtual void Awake () {		
		gameObject.rigidbody.centerOfMass = new Vector3(0, -0.35f, 0);
	
		carScript = GameObject.FindGameObjectWithTag("car").GetComponent<Car>();
	}
	
	public virtual void OnCollisionEnter (Collision col)
	{
		string curTag;
		curTag = col.gameObject.tag;
		if(curTag != "trailer" && curTag != "crate")
			carScript.LostObject();
	}
}
