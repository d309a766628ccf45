/*
 * Marks the trailer as parked while a trailer exists in the scene. Each frame it counts the
 * "sensor"-tagged objects whose positions lie inside this object's collider bounds. The trailer
 * counts as parked only with at least five inside and a speed below 0.5.
 */
using UnityEngine;
using System;

[System.Serializable]
public class parkingspot : MonoBehaviour {

	private bool parked;

	private game gameScript;

	public void Start () {
		gameScript = GameObject.FindGameObjectWithTag ("game").GetComponent<game>(); 
	}

	public void Update () {
		int numOfParkedSensors = 0;
		float speed;
		GameObject TrailerObject = GameObject.FindGameObjectWithTag ("trailer");
		if (TrailerObject)
		{
			Bounds b = collider.bounds;
			GameObject[] sensors = GameObject.FindGameObjectsWithTag("sensor");
			
			foreach (GameObject sensor in sensors){
				if (b.Contains(sensor.transform.position))
					{
						numOfParkedSensors++;
					} 
			}
			
			if(numOfParkedSensors >= 5)
			{
				// Multiplying by 3.6 converts m/s to km/h, so the 0.5 limit is in km/h.
				speed = TrailerObject.rigidbody.velocity.magnitude * 3.6f;
				
				if (speed >= 0.5f)
					gameScript.trailerParked = false;
				else
					gameScript.trailerParked = true;
			}
			else 
				gameScript.trailerParked = false;
			
		}
		
	}
}
