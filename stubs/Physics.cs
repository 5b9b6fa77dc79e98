// A stand-in for the Unity engine, written for this project: rigid bodies and ray casts.
// No gravity, drag or collisions; there are no 3D colliders, and 2D ray casts are point tests against box colliders.
using System;

namespace UnityEngine;

public class Rigidbody : Component
{
	Vector3 force, torque;

	public float mass { get; set; } = 1;
	public Vector3 velocity { get; set; }
	public Vector3 angularVelocity { get; set; }
	public bool isKinematic { get; set; }
	public Vector3 centerOfMass { get; }

	public void AddForce(Vector3 force) => this.force += force;

	public void AddForceAtPosition(Vector3 force, Vector3 position)
	{
		this.force += force;
		torque += Vector3.Cross(position - transform.TransformPoint(centerOfMass), force);
	}

	// One step: forces to velocities (unit inertia per mass), velocities to position and rotation (world axes), forces cleared.
	internal void Integrate(float dt)
	{
		if (!isKinematic)
		{
			velocity += force / mass * dt;
			angularVelocity += torque / mass * dt;
			transform.position += velocity * dt;
			Vector3 w = angularVelocity;
			float angle = w.magnitude * dt * Mathf.Rad2Deg;
			if (angle > 0) transform.rotation = (Quaternion.AngleAxis(angle, w) * transform.rotation).Normalized();
		}
		force = torque = Vector3.zero;
	}
}

public struct RaycastHit
{
	public float distance;
	public Vector3 point;
}

public static class Physics
{
	public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
	{
		hitInfo = default;
		return false;
	}
}

public class Collider2D : Component
{
}

public class BoxCollider2D : Collider2D
{
	public Vector2 size { get; set; } = Vector2.one;
}

public struct RaycastHit2D
{
	public Collider2D collider { get; internal set; }

	public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
}

public static class Physics2D
{
	// The first active box collider whose bounds (x, y) hold origin; the direction is not used.
	public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
	{
		foreach (GameObject go in Engine.objects)
		{
			if (!go.activeInHierarchy) continue;
			foreach (BoxCollider2D box in go.GetComponents<BoxCollider2D>())
			{
				Vector3 p = go.transform.position;
				if (Math.Abs(origin.x - p.x) <= box.size.x / 2 && Math.Abs(origin.y - p.y) <= box.size.y / 2)
					return new RaycastHit2D { collider = box };
			}
		}
		return default;
	}
}
