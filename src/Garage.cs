/*
 * Reports parking state for the car, the trailer or both. Each frame it counts sensor objects
 * inside this collider's bounds. It sets the game's carParked or trailerParked flag when enough
 * sensors are inside and the tracked body moves under 0.5 km/h. Setting parkCar turns parkTrailer
 * off at Start, so only one check runs then.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Garage : MonoBehaviour
{
	public bool parkCar;
	public bool parkTrailer;
	
	private game gameScript;
	
	// Use this for initialization
	public virtual void Start ()
	{
		gameScript = GameObject.FindGameObjectWithTag("game").GetComponent<game>();
		if(parkCar)
			parkTrailer = false;
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{	
		int counter;
		Bounds bnds;
		float carVelocity;
		if(parkCar)
		{
			var carObject = GameObject.FindGameObjectWithTag("car");
			if(carObject){
				counter = 0;
				bnds = gameObject.collider.bounds;
				var list = GameObject.FindGameObjectsWithTag("carsensor");
				foreach(GameObject obj in list)
				{
					if(bnds.Contains(obj.transform.position))
						counter++;
				}
				if(counter >= 4)
				{
					// Multiplying by 3.6 turns metres per second into km/h.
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
		if(parkTrailer)
		{
			var trailerObject = GameObject.FindGameObjectWithTag("trailer");
			if(trailerObject){
				counter = 0;
				bnds = gameObject.collider.bounds;
				var list2 = GameObject.FindGameObjectsWithTag("sensor");
				foreach(GameObject obj2 in list2)
				{
					if(bnds.Contains(obj2.transform.position))
						counter++;
				}
				// The trailer needs five objects tagged sensor inside, against four carsensor
				// objects for the car.
				if(counter >= 5)
				{
					carVelocity =  trailerObject.rigidbody.velocity.magnitude * 3.6f;
					if(carVelocity < 0.5f)
				  		gameScript.trailerParked = true;
				  	else
				  		gameScript.trailerParked = false;
				}
				else
					gameScript.trailerParked = false;
			}
		}		
	}
}
