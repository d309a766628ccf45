using System;
using UnityEngine;

[System.Serializable]
public class MouseOrbit : MonoBehaviour
{
	public Transform target;
	
	public float distance = 6;
	public float height = 2.5f;
	
	public float farDistance = 12;
	public float farHeight = 6;
	
	public float xSpeed = 120;
	
	[HideInInspector]
	public int SetRotation;
	
	[HideInInspector]
	public int switchVision;
	
	private float orbitAngle;
	
	private bool farView;
	
	public virtual void LateUpdate ()
	{
		// Switch Vision changes between the near and the far, higher view, once a press.
		if(switchVision == 1)
		{
			farView = !farView;
			switchVision = 0;
		}
		
		// A drive button brings the camera back behind the car's heading.
		if(SetRotation == 1)
		{
			orbitAngle = 0;
			SetRotation = 0;
		}
		
		orbitAngle += Input.GetAxis("Mouse X") * xSpeed * Time.deltaTime;
		
		float dist = farView ? farDistance : distance;
		float high = farView ? farHeight : height;
		
		// Tilted down by the angle of the line from the camera to the car, so it looks at the car.
		var rotation = Quaternion.Euler(Mathf.Atan2(high, dist) * Mathf.Rad2Deg, target.eulerAngles.y + orbitAngle, 0);
		transform.rotation = rotation;
		transform.position = target.position + rotation * new Vector3(0, 0, -Mathf.Sqrt(dist * dist + high * high));
	}
}
