/*
 * Couples the trailer's guide to the car's hook. MakeConnection makes the body kinematic and
 * records its start position. Each FixedUpdate then lerps it toward the hook's current position,
 * advancing the timer by connectSpeed per second. When the timer reaches 1, the guide snaps to the
 * hook and becomes its child. DisconnectTrailer unparents it and restores physics, and Update
 * mirrors the kinematic state into the game's connected flag.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Guide : MonoBehaviour
{
	public float connectSpeed;
		
	private Vector3 cPos;
	
	private Vector3 hookPos;	
	
	private float timer;
	
	private bool connect;
	
	private GameObject hookObj;
	
	private game gameScript;
	
	// Use this for initialization
	public virtual void Start ()
	{
		gameScript = GameObject.FindGameObjectWithTag("game").GetComponent<game>();
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		if(gameObject.rigidbody.isKinematic)
			gameScript.connected = true;
		else
			gameScript.connected = false;			
	}
	
	public virtual void FixedUpdate ()
	{
		ConnectTrailer();
	}
	
	public virtual void MakeConnection ()
	{			
		rigidbody.isKinematic = true;
		
		cPos = transform.position;
		hookObj = GameObject.FindGameObjectWithTag("hook");
		hookPos = hookObj.transform.position;
		
		connect = true;		
	}
	
	public virtual void DisconnectTrailer ()
	{				
		gameObject.transform.parent = null;
		rigidbody.isKinematic = false;
	}
	
	public virtual void ConnectTrailer ()
	{
		if(connect)
		{
			if(timer < 1)
			{		
				timer += connectSpeed * Time.deltaTime;
				// The hook is re-read each step so a moving car is followed, while cPos stays the
				// starting point; connectSpeed 2 finishes in about half a second.
				hookPos = hookObj.transform.position;
				transform.position = Vector3.Lerp(cPos, hookPos, timer);
			}
			else
			{
				transform.position = hookPos;
				connect = false;
			    timer = 0;			    
			    gameObject.transform.parent = hookObj.transform;
			}		
		}		
	}	
}
