using UnityEngine;

[System.Serializable]
public class AnimalsGetHit : MonoBehaviour {
	
	public bool beHited;
	
	// Use this for initialization
	public virtual void Start () {
		
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
	}
	
	/// <summary>
	/// Only a collision with an object tagged "car" sets the flag, and nothing here ever clears it.
	/// </summary>
	public virtual void OnCollisionEnter (Collision col) {
		if(col.transform.tag == "car")
			beHited = true;
	}
}
