// Stand-in for the Unity engine (UnityEngine): bodies, colliders, joints and raycasts. There are no
// forces: a body stays where code puts it. Boxes are axis-aligned, sized by the object's scale.
using System;
using System.Linq;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2,
		FreezePositionZ = 8,
		FreezeRotationX = 16,
		FreezeRotationY = 32,
		FreezeRotation = 112,
	}

	public sealed class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1;
		public bool isKinematic;
		public bool useGravity = true;
		public float drag;
		public RigidbodyConstraints constraints;
		public bool detectCollisions = true;

		public Vector3 position { get => transform.position; set => transform.position = value; }
		public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }

		/// <summary>
		/// Moves at once, while Unity applies MovePosition during the next physics step.
		/// </summary>
		public void MovePosition(Vector3 target) => transform.position = target;
	}

	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		/// <summary>The body on this object or the nearest parent, as Unity attaches it.</summary>
		internal Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody>() is Rigidbody body) return body;
				return null;
			}
		}

		internal abstract Vector3 WorldCenter { get; }
		internal abstract bool Holds(Vector3 point);
		internal abstract float? Hit(Ray ray);
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override Vector3 WorldCenter => transform.TransformPoint(center);

		Vector3 Half
		{
			get
			{
				Vector3 s = Vector3.Scale(transform.lossyScale, size);
				return new Vector3(Math.Abs(s.x) / 2, Math.Abs(s.y) / 2, Math.Abs(s.z) / 2);
			}
		}

		internal override bool Holds(Vector3 p)
		{
			Vector3 c = WorldCenter, h = Half;
			return Math.Abs(p.x - c.x) <= h.x && Math.Abs(p.y - c.y) <= h.y && Math.Abs(p.z - c.z) <= h.z;
		}

		/// <summary>Distance along the ray to the box, by the slab method.</summary>
		internal override float? Hit(Ray ray)
		{
			Vector3 c = WorldCenter, h = Half;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { c.x - h.x, c.y - h.y, c.z - h.z }, hi = { c.x + h.x, c.y + h.y, c.z + h.z };
			float near = 0, far = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) return null;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
				if (near > far) return null;
			}
			// A ray that starts inside the box hits it at distance 0 here, unlike Unity, whose
			// raycasts do not report a collider that contains the ray's origin.
			return near;
		}
	}

	public struct JointSpring
	{
		public float spring;
	}

	public class Joint : Component
	{
		public Rigidbody connectedBody;
	}

	public sealed class HingeJoint : Joint
	{
		public JointSpring spring;
	}

	public sealed class CharacterJoint : Joint { }

	public sealed class FixedJoint : Joint { }

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		/// <summary>
		/// A zero direction yields NaN components here, while Unity normalises a zero vector to
		/// zero.
		/// </summary>
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction * (1 / direction.magnitude); }
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public struct LayerMask
	{
		public int value;

		public static implicit operator int(LayerMask mask) => mask.value;
	}

	public static class Physics
	{
		/// <summary>The nearest enabled box, on a layer in the mask, that the ray meets within the distance.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Collider best = null;
			float bestDistance = distance;
			foreach (Collider c in Engine.Live().Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled))
			{
				float? d = c.Hit(ray);
				if (d.HasValue && d.Value <= bestDistance)
				{
					best = c;
					bestDistance = d.Value;
				}
			}
			if (best == null) return false;
			hitInfo.transform = best.transform;
			return true;
		}
	}
}
