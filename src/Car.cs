/*
 * Turns driver input into WheelCollider forces. FixedUpdate sets motor and brake torque from
 * moveSpeed, the Space key or the clear flag. It also sets a clamped front steer angle, from the
 * UI's turnDirection on mobile or from the horizontal axis elsewhere. Update acts on a hook
 * request from the UI by linking or releasing the Guide. Obstacle collisions, and calls from Cargo
 * and Trailer, set failure flags that cut the motor and are reported to the game object.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Car : MonoBehaviour
{
	public WheelCollider frontRight;
	public WheelCollider frontLeft;
	public WheelCollider backRight;
	public WheelCollider backLeft;

	public float maxAngle;
	public float maxTorque;

	public int brakeTorque;
	
	[HideInInspector]
	public float wheelAngle;

	public float turnSpeed;
	
	[HideInInspector]
	public bool lostObj;
	
	[HideInInspector]
	public bool crashed;
	
	[HideInInspector]
	public bool outOfTime;
	
	[HideInInspector]
	public bool clear;
	
	[HideInInspector]
	public game gameScript;

	[HideInInspector]
	public float moveSpeed;

	[HideInInspector]
	public float turnDirection;
	
	[HideInInspector]
	public bool hookClick;	
	
	public AudioSource crashSound;
	
	// Use this for initialization
	public virtual void Start ()
	{
		// Lowering the center of mass below the body origin makes the car harder to tip over.
		rigidbody.centerOfMass = new Vector3(0, -0.05f, 0);	
		
		gameScript = GameObject.FindGameObjectWithTag("game").GetComponent<game>();
		hookClick = false;
	}
	
	public virtual void FixedUpdate ()
	{
		// Braking locks all four wheels and removes drive, whatever moveSpeed holds.
		if(Input.GetKey(KeyCode.Space) || clear)
		{
			backLeft.brakeTorque =  brakeTorque;
		    backRight.brakeTorque = brakeTorque;
			
			frontLeft.brakeTorque =  brakeTorque;
		    frontRight.brakeTorque = brakeTorque;
		
			backLeft.motorTorque = 0;
			backRight.motorTorque = 0;
			
			frontLeft.motorTorque = 0;
			frontRight.motorTorque = 0;
			
		}
		else
		{
			backRight.brakeTorque = 0;			
			backLeft.brakeTorque = 0;
			
			frontRight.brakeTorque = 0;			
			frontLeft.brakeTorque = 0;	
			
			// A failure flag only cuts drive and leaves the brakes released. Example: moveSpeed
			// −1, maxTorque 500 and deltaTime 0.02 give −10 on each wheel, which drives in
			// reverse.
			if(moveSpeed != 0 && !crashed && !lostObj && !outOfTime && !clear)
			{			
				backRight.motorTorque = moveSpeed * maxTorque * Time.deltaTime;			
				backLeft.motorTorque = moveSpeed * maxTorque * Time.deltaTime;			
				
				frontRight.motorTorque = moveSpeed * maxTorque * Time.deltaTime;			
				frontLeft.motorTorque = moveSpeed * maxTorque * Time.deltaTime;
	        }
			else
			{
				backRight.motorTorque = 0;
				backLeft.motorTorque = 0;
				
				frontLeft.motorTorque = 0;
				frontRight.motorTorque = 0;
			}	
		}
		
        if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{
			// Touch steering ramps by turnSpeed per second toward ±maxAngle and snaps to 0 when
			// neither turn button is held.
			if(turnDirection < 0){
				if (wheelAngle <= -maxAngle){
					wheelAngle = -maxAngle;
				}
				else
					wheelAngle -= (turnSpeed * Time.deltaTime);
			}		
			else if(turnDirection > 0){
				if (wheelAngle >= maxAngle){
					wheelAngle = maxAngle;
				}
				else
					wheelAngle += turnSpeed * Time.deltaTime;
			}
			else
				wheelAngle = 0;
			
		}
		else
		{
			// Keyboard input is cut to a fifth. Once the angle meets a limit it holds that value
			// until the input returns to zero.
			var turnDir = Input.GetAxis("Horizontal") / 5;
			
			if(turnDir != 0){
				if (wheelAngle >= maxAngle){
					wheelAngle = maxAngle;
				}
				else if (wheelAngle <= -maxAngle){
					wheelAngle = -maxAngle;
				}
				else
					wheelAngle += turnDir * turnSpeed * Time.deltaTime;
			}
			else
				wheelAngle = 0;
       
		}
		frontRight.steerAngle = wheelAngle;
		frontLeft.steerAngle = wheelAngle;
	}
	
	public virtual void Update ()
	{
		if(hookClick)
		{
			var guideObj = GameObject.FindGameObjectWithTag("guide");
			var hookObj = GameObject.FindGameObjectWithTag("hook");
			
			float dist;
			dist = Vector3.Distance(guideObj.transform.position, hookObj.transform.position);
			// Within 0.3 units a free guide is connected, and a kinematic one, which means it is
			// already connected, is released.
			if(dist < 0.3f)
			{
				if(!guideObj.rigidbody.isKinematic)
					guideObj.GetComponent<Guide>().MakeConnection();				
				else
					guideObj.GetComponent<Guide>().DisconnectTrailer();
			}		
			// The flag is cleared even when the hook is out of range, so each click gives one try.
			hookClick = false;
		}
	}
		
	public virtual void OnCollisionEnter (Collision col)
	{
		string curTag;
		curTag = col.gameObject.tag;
		if(curTag == "cone" || curTag == "baricade" || curTag == "crate" || curTag == "fence" || curTag == "pole" || curTag == "wall" || curTag == "block" || curTag == "pipe")
		{
			// The sound and the crash report happen only on the first obstacle hit.
			if(!crashed){
			crashSound.Play();
			   Crashed();
			}
		}		
	}
		
	public virtual void Crashed ()
	{
		crashed = true;
		gameScript.Crashed();
	}
	public virtual void LostObject ()
	{
		lostObj = true;
		gameScript.CargoLost();
	}
	public virtual void OutOfTime ()
	{
		outOfTime = true;
	}
	public virtual void Clear ()
	{
		clear = true;
	}
}
