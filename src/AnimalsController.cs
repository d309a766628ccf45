/*
 * Moves an animal back and forth along the world X axis: it walks for timeMove seconds, idles for
 * timeIdle seconds, then turns 180 degrees and starts over. Once the game reports a crash it stops
 * and plays either its idle or its hit animation, depending on the AnimalsGetHit flag on itSelf.
 */
using UnityEngine;

[System.Serializable]
public class AnimalsController : MonoBehaviour
{
	[HideInInspector]
	public game gameScript;

	public GameObject itSelf;
	
	public bool isMove = true;
	float timeMoving;	
	
	public float timeMove = 8;
	public float timeIdle = 7;
	
	public string strMove = "walk";
	public string strIdle = "idle1";
	public string strHited = "getHit";
	
	bool beHited;
	
	// Use this for initialization
	public virtual void Start () {		
		gameScript = GameObject.FindGameObjectWithTag("game").GetComponent<game>();
	}
	
	
	// Update is called once per frame
	public virtual void LateUpdate () {
		if(gameScript.crashed)
		{
			if(!itSelf.GetComponent<AnimalsGetHit>().beHited)
			    animation.CrossFade(strIdle);
			else
				animation.CrossFade(strHited);
			
		}
		else
		{
			if(isMove)
			{
				if(timeMoving < timeMove)
				{
					animation.CrossFade(strMove);
					
					var newSpeed = 1.01f;
			    	// The cosine of yaw minus 90° gives the walking direction: yaw 90 gives +1
			    	// (toward +X) and yaw 270 gives −1, so each 180° turn reverses it.
			    	var forward = Mathf.Cos((transform.eulerAngles.y - 90) * Mathf.Deg2Rad);
			    	var pos = transform.position + Vector3.right * forward * 0.05f;
			    	transform.position = Vector3.MoveTowards(transform.position, pos, Time.deltaTime * newSpeed);
					timeMoving += Time.deltaTime;
				}
				else if(timeMoving < timeMove + timeIdle)
				{
					animation.CrossFade(strIdle);
					timeMoving += Time.deltaTime;
				}
				else
				{
					var newRotation = transform.eulerAngles.y + 180;
				    transform.rotation = Quaternion.Euler( 0, newRotation, 0 );
					timeMoving = 0;
				}
			}
			else
				animation.CrossFade(strIdle);
		}
	}
}
