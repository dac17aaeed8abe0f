// Stand-in for the Unity engine's physics, plain: an awake, non-kinematic body falls under gravity, takes the
// forces added to it, slows by its drag, stops on the ground plane y = 0 and then sleeps. Bodies do not touch
// each other; joints hold their settings only. Triggers, ray casts and sphere checks work on box colliders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RigidbodyInterpolation
	{
		None = 0,
		Interpolate = 1
	}

	public enum CollisionDetectionMode
	{
		Discrete = 0,
		Continuous = 1
	}

	public class PhysicMaterial : Object
	{
	}

	public class Rigidbody : Component
	{
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public bool useGravity = true;
		public bool isKinematic;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public RigidbodyInterpolation interpolation;
		public CollisionDetectionMode collisionDetectionMode;
		[NonSerialized] bool m_Sleeping;
		[NonSerialized] Vector3 m_Force;
		[NonSerialized] Vector3 m_Torque;
		[NonSerialized] int m_RestSteps;

		public void Sleep()
		{
			m_Sleeping = true;
			velocity = angularVelocity = m_Force = m_Torque = Vector3.zero;
		}

		public void WakeUp()
		{
			m_Sleeping = false;
			m_RestSteps = 0;
		}

		public bool IsSleeping() { return m_Sleeping; }

		public void AddForceAtPosition(Vector3 force, Vector3 position)
		{
			WakeUp();
			m_Force += force;
			m_Torque += Vector3.Cross(position - transform.position, force);
		}

		/// <summary>
		/// The transform moves at once, whereas Unity applies the move during the next physics
		/// step.
		/// </summary>
		public void MovePosition(Vector3 position) { transform.position = position; }

		public Vector3 ClosestPointOnBounds(Vector3 position)
		{
			Collider collider = GetComponent<Collider>();
			return collider != null ? collider.bounds.ClosestPoint(position) : transform.position;
		}

		internal bool moving { get { return !isKinematic && !m_Sleeping && isActive; } }
		internal bool isActive { get { return !m_Destroyed && gameObject.activeInHierarchy && gameObject.inScene; } }

		internal void Step(float dt)
		{
			if (!moving)
			{
				return;
			}
			if (useGravity)
			{
				velocity += Physics.gravity * dt;
			}
			velocity += m_Force / mass * dt;
			Vector3 size = GetComponent<Collider>() != null ? GetComponent<Collider>().bounds.size : Vector3.one;
			float inertia = Mathf.Max(mass * size.sqrMagnitude / 12f, 1e-6f);
			angularVelocity += m_Torque / inertia * dt;
			m_Force = m_Torque = Vector3.zero;
			velocity *= 1f / (1f + drag * dt);
			angularVelocity *= 1f / (1f + angularDrag * dt);
			transform.position += velocity * dt;
			float angle = angularVelocity.magnitude * dt * Mathf.Rad2Deg;
			if (angle > 0f)
			{
				transform.rotation = Quaternion.AngleAxis(angle, angularVelocity) * transform.rotation;
			}
			Ground();
		}

		void Ground()
		{
			float bottom = float.MaxValue;
			foreach (Collider collider in GetComponentsInChildren<Collider>())
			{
				if (!collider.isTrigger && (collider.attachedRigidbody == this))
				{
					bottom = Mathf.Min(bottom, collider.bounds.min.y);
				}
			}
			if (bottom == float.MaxValue || bottom > 1e-4f)
			{
				m_RestSteps = 0;
				return;
			}
			transform.position += new Vector3(0f, -bottom, 0f);
			velocity = new Vector3(velocity.x * 0.5f, Mathf.Max(velocity.y, 0f) * 0.2f, velocity.z * 0.5f);
			angularVelocity *= 0.5f;
			if (velocity.sqrMagnitude < 0.01f && angularVelocity.sqrMagnitude < 0.01f && ++m_RestSteps > 2)
			{
				Sleep();
			}
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public PhysicMaterial material;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody body = t.GetComponent<Rigidbody>();
					if (body != null)
					{
						return body;
					}
				}
				return null;
			}
		}

		internal virtual Bounds localBox { get { return new Bounds(Vector3.zero, Vector3.zero); } }

		public Bounds bounds { get { return WorldBounds(transform, localBox); } }

		internal static Bounds WorldBounds(Transform transform, Bounds local)
		{
			Matrix4x4 m = transform.localToWorldMatrix;
			Bounds world = new Bounds(m.MultiplyPoint3x4(local.center), Vector3.zero);
			Vector3 e = local.extents;
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = local.center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z);
				world.Encapsulate(m.MultiplyPoint3x4(corner));
			}
			return world;
		}

		internal bool isActive { get { return enabled && !m_Destroyed && gameObject.activeInHierarchy && gameObject.inScene; } }

		// The point of the box nearest to the given one, in world space.
		internal Vector3 ClosestPoint(Vector3 point)
		{
			Vector3 local = transform.InverseTransformPoint(point);
			Bounds box = localBox;
			return transform.TransformPoint(box.ClosestPoint(local));
		}

		internal bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			Matrix4x4 toLocal = transform.worldToLocalMatrix;
			Vector3 origin = toLocal.MultiplyPoint3x4(ray.origin);
			Vector3 direction = toLocal.MultiplyVector(ray.direction);
			Bounds box = localBox;
			float near = float.MinValue, far = float.MaxValue;
			for (int axis = 0; axis < 3; axis++)
			{
				float min = box.min[axis], max = box.max[axis];
				if (Math.Abs(direction[axis]) < 1e-9f)
				{
					if (origin[axis] < min || origin[axis] > max)
					{
						return false;
					}
					continue;
				}
				float t1 = (min - origin[axis]) / direction[axis];
				float t2 = (max - origin[axis]) / direction[axis];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			if (near > far || far < 0f)
			{
				return false;
			}
			// Near is clamped to 0, so an origin inside the box gives a hit at distance 0; Unity's
			// raycasts do not hit colliders that contain the ray origin.
			Vector3 point = transform.TransformPoint(origin + direction * Math.Max(near, 0f));
			float distance = (point - ray.origin).magnitude;
			if (distance > maxDistance)
			{
				return false;
			}
			hit.m_Collider = this;
			hit.point = point;
			hit.distance = distance;
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override Bounds localBox { get { return new Bounds(center, size); } }
	}

	public struct RaycastHit
	{
		internal Collider m_Collider;
		public Vector3 point;
		public float distance;

		public Collider collider { get { return m_Collider; } }
		public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }
		public Rigidbody rigidbody { get { return m_Collider != null ? m_Collider.attachedRigidbody : null; } }
	}

	public struct JointSpring
	{
		public float spring;
		public float damper;
		public float targetPosition;
	}

	public class Joint : Component
	{
		public Rigidbody connectedBody;
		public Vector3 anchor;
		public Vector3 axis = Vector3.right;
	}

	public class HingeJoint : Joint
	{
		public bool useSpring;
		public JointSpring spring;
	}

	public static class Physics
	{
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		static readonly HashSet<KeyValuePair<Collider, Collider>> s_Touching = new HashSet<KeyValuePair<Collider, Collider>>();

		static List<Collider> Colliders(int layerMask)
		{
			List<Collider> result = new List<Collider>();
			foreach (Collider collider in Object.FindObjectsOfType<Collider>())
			{
				if (collider.isActive && (layerMask & (1 << collider.gameObject.layer)) != 0)
				{
					result.Add(collider);
				}
			}
			return result;
		}

		public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider collider in Colliders(layerMask))
			{
				RaycastHit hit;
				if (collider.Raycast(ray, out hit, distance))
				{
					hits.Add(hit);
				}
			}
			return hits.ToArray();
		}

		public static RaycastHit[] RaycastAll(Ray ray) { return RaycastAll(ray, Mathf.Infinity, DefaultRaycastLayers); }

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (RaycastHit hit in RaycastAll(new Ray(origin, direction)))
			{
				if (!found || hit.distance < hitInfo.distance)
				{
					hitInfo = hit;
					found = true;
				}
			}
			return found;
		}

		public static bool CheckSphere(Vector3 position, float radius, int layerMask)
		{
			foreach (Collider collider in Colliders(layerMask))
			{
				if ((collider.ClosestPoint(position) - position).sqrMagnitude <= radius * radius)
				{
					return true;
				}
			}
			return false;
		}

		// One fixed step: the bodies move, then each trigger that a moving body's collider has come to overlap
		// is told, and so is the body.
		internal static void Step(float dt)
		{
			foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
			{
				body.Step(dt);
			}
			List<Collider> colliders = Colliders(~0);
			List<Collider> triggers = colliders.FindAll(c => c.isTrigger);
			// Pairs that stop overlapping are dropped silently; unlike Unity, no OnTriggerExit or
			// OnTriggerStay is ever sent.
			s_Touching.RemoveWhere(pair => !pair.Key.isActive || !pair.Value.isActive || !Overlap(pair.Key, pair.Value));
			foreach (Collider other in colliders)
			{
				Rigidbody body = other.attachedRigidbody;
				// Kinematic or sleeping bodies are skipped because moving is false for them,
				// whereas Unity still sends trigger messages for kinematic rigidbodies.
				if (other.isTrigger || body == null || !body.moving)
				{
					continue;
				}
				foreach (Collider trigger in triggers)
				{
					KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(trigger, other);
					if (trigger.isActive && other.isActive && !s_Touching.Contains(pair) && Overlap(trigger, other))
					{
						s_Touching.Add(pair);
						Engine.SendTo(trigger.gameObject, "OnTriggerEnter", other);
						if (other.isActive && trigger.isActive)
						{
							Engine.SendTo(other.gameObject, "OnTriggerEnter", trigger);
						}
					}
				}
			}
		}

		/// <summary>
		/// World axis-aligned bounds are compared, so rotated boxes can count as overlapping when
		/// Unity's exact box test would not.
		/// </summary>
		static bool Overlap(Collider a, Collider b)
		{
			Bounds ab = a.bounds, bb = b.bounds;
			Vector3 amin = ab.min, amax = ab.max, bmin = bb.min, bmax = bb.max;
			return amin.x <= bmax.x && amax.x >= bmin.x && amin.y <= bmax.y && amax.y >= bmin.y && amin.z <= bmax.z && amax.z >= bmin.z;
		}
	}
}
