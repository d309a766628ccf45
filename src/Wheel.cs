using System;
using UnityEngine;

[System.Serializable]
public class Wheel : MonoBehaviour
{
	public WheelCollider wCollider;
	
	private float wheelRotation;
	
	// Use this for initialization
	public virtual void Awake () {
		wheelRotation = 0.0f;
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		RaycastHit wHit;
		Vector3 wPoint;
		
		// Places the wheel at the ground contact one radius up, or at full suspension drop when
		// nothing is hit.
		if(Physics.Raycast(wCollider.transform.position, -wCollider.transform.up, out wHit, wCollider.radius + wCollider.suspensionDistance))
			wPoint = wHit.point + (wCollider.transform.up * wCollider.radius);
		else
			wPoint = wCollider.transform.position - (wCollider.transform.up * wCollider.suspensionDistance);
		transform.position = wPoint;
		
		transform.rotation = wCollider.transform.rotation * Quaternion.Euler(wheelRotation, wCollider.steerAngle, 0);
		// rpm times 6 gives degrees per second, since 360 degrees divided by 60 seconds is 6.
		wheelRotation += wCollider.rpm * 6 * Time.deltaTime;
	}
}
