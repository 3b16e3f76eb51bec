// Stand-in for Unity's physics: Rigidbody, Collider, BoxCollider, Collision. Each fixed step,
// enabled box colliders of active objects that begin to overlap send OnTriggerEnter(Collider) to
// both objects when either is a trigger, else OnCollisionEnter(Collision) when either has a
// Rigidbody; a trigger pair that parts sends OnTriggerExit. Bodies do not push each other.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		/// <summary>
		/// Neither flag is read, so no body falls or moves here. Unity makes a non-kinematic body
		/// with useGravity fall.
		/// </summary>
		public bool isKinematic, useGravity = true;
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;

		internal void Bounds (out Vector3 c, out Vector3 h)
		{
			Quaternion r = transform.rotation;
			c = transform.position + r * center;
			Vector3 ax = r * Vector3.right, ay = r * Vector3.up, az = r * Vector3.forward;
			h = new Vector3 (Math.Abs (ax.x) * size.x + Math.Abs (ay.x) * size.y + Math.Abs (az.x) * size.z,
				Math.Abs (ax.y) * size.x + Math.Abs (ay.y) * size.y + Math.Abs (az.y) * size.z,
				Math.Abs (ax.z) * size.x + Math.Abs (ay.z) * size.y + Math.Abs (az.z) * size.z) / 2;
		}
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	static class Physics
	{
		internal static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)> ();

		internal static void Step ()
		{
			List<BoxCollider> all = Engine.Active ().SelectMany (g => g.components).OfType<BoxCollider> ().Where (b => b.enabled).ToList ();
			var now = new HashSet<(BoxCollider, BoxCollider)> ();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
					if (all[i].gameObject != all[j].gameObject && Overlap (all[i], all[j])) now.Add ((all[i], all[j]));
			foreach (var (a, b) in now.Where (p => !touching.Contains (p)))
				if (a.isTrigger || b.isTrigger) {
					a.gameObject.SendMessage ("OnTriggerEnter", b);
					b.gameObject.SendMessage ("OnTriggerEnter", a);
				} else if (a.GetComponent<Rigidbody> () != null || b.GetComponent<Rigidbody> () != null) {
					a.gameObject.SendMessage ("OnCollisionEnter", new Collision { collider = b });
					b.gameObject.SendMessage ("OnCollisionEnter", new Collision { collider = a });
				}
			foreach (var (a, b) in touching.Where (p => !now.Contains (p)).ToList ())
				if ((a.isTrigger || b.isTrigger) && a.enabled && b.enabled && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy) {
					a.gameObject.SendMessage ("OnTriggerExit", b);
					b.gameObject.SendMessage ("OnTriggerExit", a);
				}
			touching = now;
		}

		static bool Overlap (BoxCollider a, BoxCollider b)
		{
			a.Bounds (out Vector3 ca, out Vector3 ha);
			b.Bounds (out Vector3 cb, out Vector3 hb);
			return Math.Abs (ca.x - cb.x) < ha.x + hb.x && Math.Abs (ca.y - cb.y) < ha.y + hb.y && Math.Abs (ca.z - cb.z) < ha.z + hb.z;
		}
	}
}
