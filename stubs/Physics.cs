// Stand-in for the Unity engine (namespace UnityEngine): bodies, colliders and ray casts, with no simulation.
// Bodies move only when the host moves them, and the host hands contacts on as
// SendMessage("OnCollisionEnter", collision).
using System;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public Vector3 centerOfMass;
	}

	// A box centred on its object, of the size the level sets.
	public class Collider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);
		public Bounds bounds { get { return new Bounds(transform.position, size); } }
	}

	public class WheelCollider : Collider
	{
		public float motorTorque, brakeTorque, steerAngle, rpm, radius, suspensionDistance;
	}

	public class Collision
	{
		public GameObject gameObject;
		public Collision (GameObject other) { gameObject = other; }
		public Transform transform { get { return gameObject.transform; } }
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public static class Physics
	{
		// The nearest hit on the boxes of the colliders that are not wheel colliders and do not hold the origin.
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			direction = direction * (1 / direction.magnitude);
			float nearest = maxDistance;
			bool hit = false;
			foreach (var o in GameObject.scene)
			{
				var c = o.collider;
				if (!o.activeInHierarchy || c == null || c is WheelCollider || c.bounds.Contains(origin))
					continue;
				Vector3 low = c.bounds.center - c.bounds.size * 0.5f, high = c.bounds.center + c.bounds.size * 0.5f;
				float enter = 0, exit = nearest;
				for (int i = 0; i < 3; i++)
				{
					if (direction[i] == 0)
					{
						if (origin[i] < low[i] || origin[i] > high[i])
							exit = -1;
						continue;
					}
					float t1 = (low[i] - origin[i]) / direction[i], t2 = (high[i] - origin[i]) / direction[i];
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if (enter <= exit)
				{
					nearest = enter;
					hit = true;
				}
			}
			hitInfo = new RaycastHit { point = origin + direction * nearest };
			return hit;
		}
	}
}
