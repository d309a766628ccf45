using UnityEngine;

[System.Serializable]
public class Rotation : MonoBehaviour
{
	// Use this for initialization
	public virtual void Start ()
	{		
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// Spins 100 degrees per second around the local z axis, independent of frame rate.
		transform.Rotate(Vector3.forward * Time.deltaTime * 100);
	}
}
