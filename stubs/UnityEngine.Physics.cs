// Stand-in for the Unity engine's physics and navigation (UnityEngine, UnityEngine.AI), kept plain:
// every collider is a sphere round its object's position, a rigidbody moves by its velocity, an agent
// walks straight to its destination, until within its stopping distance, on a flat walkable plane
// at y = 0.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.AI;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		internal virtual float Radius { get { return 0; } }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override float Radius { get { return radius; } }
	}

	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f;
		internal override float Radius { get { return radius; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);
		internal override float Radius { get { return Math.Max(size.x, Math.Max(size.y, size.z)) / 2; } }
	}

	public enum ForceMode { Force, Impulse }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float drag;
		public bool isKinematic;

		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
		{
			velocity += (transform.position - explosionPosition + Vector3.up * upwardsModifier).normalized * explosionForce;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider ? collider.transform : null; } }
	}

	public class Collision
	{
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		/// <summary>The nearest collider that the ray crosses within maxDistance, passing over those that hold its origin.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			direction = direction.normalized;
			foreach (Collider c in Live())
			{
				Vector3 to = c.transform.position - origin;
				float r = c.Radius, along = Vector3.Dot(to, direction), off = Vector3.Dot(to, to) - along * along;
				if (to.magnitude <= r || along < 0 || off > r * r) continue;
				float d = along - (float)Math.Sqrt(r * r - off);
				if (d <= maxDistance && (!hitInfo.collider || d < hitInfo.distance))
					hitInfo = new RaycastHit { collider = c, point = origin + direction * d, distance = d };
			}
			return hitInfo.collider;
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
		{
			return Raycast(start, end - start, out hitInfo, Vector3.Distance(start, end));
		}

		static List<Collider> Live() { return Engine.Components<Collider>().Where(c => c.enabled).ToList(); }

		/// <summary>Moves bodies and agents, then sends OnTriggerEnter or OnCollisionEnter for each pair that begins to overlap.</summary>
		internal static void Step(float dt)
		{
			foreach (Rigidbody body in Engine.Components<Rigidbody>()) if (!body.isKinematic) body.transform.position += body.velocity * dt;
			foreach (NavMeshAgent agent in Engine.Components<NavMeshAgent>()) agent.Move(dt);
			List<Collider> live = Live();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < live.Count; i++) for (int j = i + 1; j < live.Count; j++)
			{
				Collider a = live[i], b = live[j];
				if (a.gameObject == b.gameObject || Vector3.Distance(a.transform.position, b.transform.position) >= a.Radius + b.Radius) continue;
				now.Add((a, b));
				if (touching.Contains((a, b))) continue;
				if (a.isTrigger || b.isTrigger)
				{
					Engine.SendAll(a.gameObject, "OnTriggerEnter", b);
					Engine.SendAll(b.gameObject, "OnTriggerEnter", a);
				}
				else
				{
					Engine.SendAll(a.gameObject, "OnCollisionEnter", new Collision { collider = b });
					Engine.SendAll(b.gameObject, "OnCollisionEnter", new Collision { collider = a });
				}
			}
			touching = now;
		}
	}
}

namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f, stoppingDistance;
		public bool autoBraking = true, isStopped;
		bool hasDestination;
		Vector3 target;

		public Vector3 destination { get { return target; } set { target = value; hasDestination = true; } }
		public bool pathPending { get { return false; } }
		public bool hasPath { get { return hasDestination && remainingDistance > stoppingDistance; } }
		public float remainingDistance { get { return hasDestination ? Vector3.Distance(transform.position, target) : 0; } }
		public bool SetDestination(Vector3 target) { destination = target; return true; }
		public void Stop() { isStopped = true; }
		public void Resume() { isStopped = false; }

		internal void Move(float dt)
		{
			if (!enabled || isStopped || !hasPath) return;
			Vector3 way = target - transform.position;
			transform.rotation = Quaternion.LookRotation(way);
			transform.position += way.normalized * Math.Min(speed * dt, remainingDistance);
		}
	}

	public struct NavMeshHit
	{
		public Vector3 position;
	}

	public static class NavMesh
	{
		public const int AllAreas = -1;

		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
		{
			hit = new NavMeshHit { position = new Vector3(sourcePosition.x, 0, sourcePosition.z) };
			return Math.Abs(sourcePosition.y) <= maxDistance;
		}
	}
}
