// Stand-in for Unity's physics and navigation: upright sphere and capsule colliders, ray and
// sphere queries, trigger messages, Rigidbody moves, LayerMask and a NavMeshAgent that walks
// straight to its destination.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public abstract class Collider : Component
	{
		public bool isTrigger;
		public Vector3 center;
		public float radius = 0.5f;

		// Half the length of the upright segment that the radius is swept along.
		internal abstract float HalfLength { get; }

		// Distance from a point or upright segment to this collider's segment.
		internal float Gap(Vector3 _point, float _halfLength)
		{
			Vector3 way = transform.TransformPoint(center) - _point;
			float height = Math.Max(0f, Math.Abs(way.y) - HalfLength - _halfLength);
			return MathF.Sqrt(way.x * way.x + way.z * way.z + height * height);
		}

		internal bool Touches(Collider _other)
		{
			return Gap(_other.transform.TransformPoint(_other.center), _other.HalfLength) < radius + _other.radius;
		}
	}

	public class SphereCollider : Collider
	{
		internal override float HalfLength
		{
			get { return 0f; }
		}
	}

	// Always upright.
	public class CapsuleCollider : Collider
	{
		public float height = 2f;

		internal override float HalfLength
		{
			get { return Math.Max(0f, height / 2f - radius); }
		}
	}

	public class Rigidbody : Component
	{
		public void MovePosition(Vector3 _position)
		{
			transform.position = _position;
		}

		public void MoveRotation(Quaternion _rotation)
		{
			transform.rotation = _rotation;
		}
	}

	public static class LayerMask
	{
		static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Shootable", "Floor" };

		public static int GetMask(params string[] _names)
		{
			int mask = 0;
			foreach (string name in _names)
				mask |= 1 << Array.IndexOf(layers, name);
			return mask;
		}
	}

	public static class Physics
	{
		static List<KeyValuePair<Collider, Collider>> touching = new List<KeyValuePair<Collider, Collider>>();

		static List<Collider> Colliders()
		{
			List<Collider> colliders = new List<Collider>();
			foreach (GameObject gameObject in Engine.objects)
			{
				if (!gameObject.activeInHierarchy)
					continue;
				foreach (Component component in gameObject.components)
				{
					if (component is Collider)
						colliders.Add((Collider)component);
				}
			}
			return colliders;
		}

		public static Collider[] OverlapSphere(Vector3 _position, float _radius)
		{
			return Colliders().FindAll(collider => collider.Gap(_position, 0f) < _radius + collider.radius).ToArray();
		}

		// The nearest collider on a layer of the mask that the ray crosses within the distance.
		public static bool Raycast(Ray _ray, out RaycastHit _hit, float _distance, int _layerMask)
		{
			_hit = new RaycastHit { distance = float.MaxValue };
			Vector3 direction = _ray.direction.normalized;
			foreach (Collider collider in Colliders())
			{
				if ((_layerMask & (1 << collider.gameObject.layer)) == 0)
					continue;
				// The gap to a convex shape along a line is convex: close in on its least.
				float low = 0f, high = _distance;
				for (int i = 0; i < 60; i++)
				{
					float a = low + (high - low) / 3f, b = high - (high - low) / 3f;
					if (collider.Gap(_ray.origin + direction * a, 0f) < collider.Gap(_ray.origin + direction * b, 0f))
						high = b;
					else
						low = a;
				}
				float gap = collider.Gap(_ray.origin + direction * low, 0f);
				float entry = low - MathF.Sqrt(Math.Max(0f, collider.radius * collider.radius - gap * gap));
				if (gap < collider.radius && entry < _hit.distance)
					_hit = new RaycastHit { collider = collider, distance = Math.Max(0f, entry) };
			}
			return _hit.collider != null;
		}

		// After FixedUpdate: a trigger and another collider that start to overlap send
		// OnTriggerEnter to each side, and OnTriggerExit when they part.
		internal static void Step()
		{
			List<Collider> colliders = Colliders();
			List<KeyValuePair<Collider, Collider>> now = new List<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger) && a.Touches(b))
						now.Add(new KeyValuePair<Collider, Collider>(a, b));
				}
			}
			List<KeyValuePair<Collider, Collider>> before = touching;
			touching = now;
			foreach (KeyValuePair<Collider, Collider> pair in now)
			{
				if (!before.Contains(pair))
					Send(pair, "OnTriggerEnter");
			}
			foreach (KeyValuePair<Collider, Collider> pair in before)
			{
				if (!now.Contains(pair))
					Send(pair, "OnTriggerExit");
			}
		}

		static void Send(KeyValuePair<Collider, Collider> _pair, string _message)
		{
			if (_pair.Key.gameObject.activeInHierarchy)
				_pair.Key.SendMessage(_message, _pair.Value);
			if (_pair.Value.gameObject.activeInHierarchy)
				_pair.Value.SendMessage(_message, _pair.Key);
		}
	}

	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float stoppingDistance;
		public float remainingDistance;
		Vector3 destination;
		bool hasPath;

		public bool SetDestination(Vector3 _target)
		{
			destination = _target;
			hasPath = true;
			return true;
		}

		// Each frame it walks straight toward the destination, stops at the stopping distance
		// and faces where it walks.
		void Update()
		{
			if (!hasPath)
				return;
			Vector3 way = destination - transform.position;
			way.y = 0f;
			remainingDistance = way.magnitude;
			float step = Math.Min(speed * Time.deltaTime, remainingDistance - stoppingDistance);
			if (step > 0f)
			{
				transform.position += way.normalized * step;
				transform.rotation = Quaternion.LookRotation(way);
				remainingDistance -= step;
			}
		}
	}
}
