/*
 * Reports to the game each frame whether the car sits in this spot. It counts objects tagged
 * carsensor inside this collider's bounds. Four or more inside, with the car moving under 0.5
 * km/h, set carParked true; anything else sets it false.
 */
using System;
using UnityEngine;

[System.Serializable]
public class CarParkingSpot : MonoBehaviour {
	
	private bool parked = false;
	
	private game gameScript;
	
	// Use this for initialization
	public virtual void Start () {
		 gameScript = GameObject.FindGameObjectWithTag("game").GetComponent<game>();
	}
	
	// Update is called once per frame
	public virtual void Update () {
		int counter;
		Bounds bnds;
		float carVelocity;
		var carObject = GameObject.FindGameObjectWithTag("car");
		
		if(carObject)
		{
			counter = 0;
			bnds = gameObject.collider.bounds;
			if(carObject){
				var list = GameObject.FindGameObjectsWithTag("carsensor");
				foreach(GameObject obj in list)
				{
					if(bnds.Contains(obj.transform.position))
						counter++;
				}
			}
			if(counter >= 4)
			{
				// Multiplying by 3.6 turns metres per second into km/h, so the limit is about 0.14
				// m/s.
				carVelocity =  carObject.rigidbody.velocity.magnitude * 3.6f;
				if(carVelocity < 0.5f)
			  		gameScript.carParked = true;
			  	else
			  		gameScript.carParked = false;
			}
			else
				gameScript.carParked = false;
		}		
	}
}
