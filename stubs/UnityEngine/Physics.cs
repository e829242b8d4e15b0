// Stand-in for Unity's Physics: gravity, raycasts against collider boxes, and the plain fixed step (bodies, wheels, triggers).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		// trigger contacts of the last step, keyed by the two colliders (lower id first)
		static Dictionary<(long, long), KeyValuePair<Collider, Collider>> contacts = new Dictionary<(long, long), KeyValuePair<Collider, Collider>>();

		internal static void Reset()
		{
			gravity = new Vector3(0f, -9.81f, 0f);
			contacts.Clear();
		}

		// ---- raycasts -------------------------------------------------------------------------------

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
		{
			RaycastHit hit;
			return Raycast(origin, direction, out hit, maxDistance, layerMask);
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return Cast(origin, direction, maxDistance, c => (layerMask & (1 << c.gameObject.layer)) != 0, out hitInfo);
		}

		/// The nearest active, non-trigger, non-wheel collider box the ray enters within maxDistance.
		static bool Cast(Vector3 origin, Vector3 direction, float maxDistance, Predicate<Collider> accept, out RaycastHit hitInfo)
		{
			hitInfo = default(RaycastHit);
			Vector3 dir = direction.normalized;
			if (dir.sqrMagnitude == 0f) return false;
			float best = float.PositiveInfinity;
			foreach (Collider c in Colliders())
			{
				// Triggers are always skipped here, while Unity's Raycast hits trigger colliders
				// by default, since Physics.queriesHitTriggers starts as true.
				if (c.isTrigger || c is WheelCollider || !accept(c)) continue;
				float t;
				// The ray is tested against the collider's axis-aligned bounds box, so spheres,
				// capsules and meshes are hit as boxes, unlike Unity, which tests the real shape.
				if (!RayBox(origin, dir, c.bounds, out t) || t > maxDistance || t >= best) continue;
				best = t;
				hitInfo.collider = c;
				hitInfo.distance = t;
			}
			return hitInfo.collider != null;
		}

		/// Slab test; t is where the ray enters the box (a ray starting inside does not hit, as in Unity).
		static bool RayBox(Vector3 o, Vector3 d, Bounds b, out float t)
		{
			Vector3 lo = b.min, hi = b.max;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			float[] oo = { o.x, o.y, o.z }, dd = { d.x, d.y, d.z }, ll = { lo.x, lo.y, lo.z }, hh = { hi.x, hi.y, hi.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(dd[i]) < 1e-12)
				{
					if (oo[i] < ll[i] || oo[i] > hh[i]) { t = 0; return false; }
					continue;
				}
				float t1 = (ll[i] - oo[i]) / dd[i], t2 = (hh[i] - oo[i]) / dd[i];
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				tmin = Math.Max(tmin, t1);
				tmax = Math.Min(tmax, t2);
			}
			t = tmin;
			return tmin <= tmax && tmin >= 0f;
		}

		static List<Collider> Colliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in Engine.ActiveSceneObjects())
				foreach (Component c in go.components)
				{
					Collider col = c as Collider;
					if (col != null && col.Active) list.Add(col);
				}
			return list;
		}

		// ---- the fixed step -------------------------------------------------------------------------

		internal static void Step(float dt)
		{
			List<Collider> colliders = Colliders();
			foreach (GameObject go in Engine.ActiveSceneObjects())
				foreach (Component c in go.components.ToArray())
				{
					Rigidbody rb = c as Rigidbody;
					if (rb != null && !rb.destroyed) Move(rb, colliders, dt);
				}
			Triggers(Colliders());
		}

		/// <summary>
		/// Bodies move through other colliders: nothing here resolves contacts between solid
		/// colliders as Unity does, and only wheels stop a body at the ground.
		/// </summary>
		static void Move(Rigidbody rb, List<Collider> colliders, float dt)
		{
			if (rb.isKinematic) { rb.acceleration = Vector3.zero; return; }
			RigidbodyConstraints k = rb.constraints;
			Vector3 v = rb.velocity + (rb.acceleration + (rb.useGravity ? gravity : Vector3.zero)) * dt;
			v *= Mathf.Clamp01(1f - rb.drag * dt);
			if ((k & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0f;
			if ((k & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0f;
			if ((k & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0f;
			Vector3 w = rb.angularVelocity * Mathf.Clamp01(1f - rb.angularDrag * dt);
			if ((k & RigidbodyConstraints.FreezeRotationX) != 0) w.x = 0f;
			if ((k & RigidbodyConstraints.FreezeRotationY) != 0) w.y = 0f;
			if ((k & RigidbodyConstraints.FreezeRotationZ) != 0) w.z = 0f;
			rb.acceleration = Vector3.zero;

			Transform t = rb.transform;
			t.position += v * dt;
			float angle = w.magnitude * dt * Mathf.Rad2Deg;
			if (angle > 0f) t.rotation = Quaternion.AngleAxis(angle, w.normalized) * t.rotation;
			rb.angularVelocity = w;
			rb.velocity = Wheels(rb, colliders, v, dt);
		}

		/// Each wheel casts down radius + suspensionDistance from its centre; a hit grounds it, lifts the body
		/// out of the ground and stops its fall; the wheel's force is mass x stopped fall speed / dt / wheel count.
		static Vector3 Wheels(Rigidbody rb, List<Collider> colliders, Vector3 v, float dt)
		{
			List<WheelCollider> wheels = new List<WheelCollider>();
			foreach (Collider c in colliders)
			{
				WheelCollider w = c as WheelCollider;
				if (w != null && ReferenceEquals(w.attachedRigidbody, rb)) wheels.Add(w);
			}
			if (wheels.Count == 0) return v;
			float lift = 0f;
			bool anyGrounded = false;
			foreach (WheelCollider w in wheels)
			{
				Vector3 centre = w.bounds.center;
				float radius = w.bounds.extents.y, reach = radius + w.suspensionDistance;
				RaycastHit hit;
				bool found = Cast(centre + Vector3.up * reach, Vector3.down, 2f * reach,
					c => !ReferenceEquals(c.attachedRigidbody, rb), out hit);
				w.grounded = found;
				w.groundHit = default(WheelHit);
				if (!found) continue;
				anyGrounded = true;
				float below = hit.distance - reach;		// from the wheel centre down to the ground
				lift = Math.Max(lift, radius - below);
				w.groundHit.collider = hit.collider;
			}
			if (!anyGrounded) return v;
			if (lift > 0f) rb.transform.position += Vector3.up * lift;
			float stopped = 0f;
			// The downward speed is cancelled outright with no spring or damper, whereas Unity's
			// WheelCollider compresses a spring-and-damper suspension.
			if (v.y < 0f) { stopped = -v.y; v.y = 0f; }
			foreach (WheelCollider w in wheels)
				if (w.grounded) w.groundHit.force = rb.mass * stopped / dt / wheels.Count;
			return v;
		}

		static void Triggers(List<Collider> colliders)
		{
			List<Collider> solid = colliders.FindAll(c => !(c is WheelCollider));
			Rigidbody[] bodies = new Rigidbody[solid.Count];
			Bounds[] boxes = new Bounds[solid.Count];
			for (int i = 0; i < solid.Count; i++) { bodies[i] = solid[i].attachedRigidbody; boxes[i] = solid[i].bounds; }
			var now = new Dictionary<(long, long), KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < solid.Count; i++)
			{
				Collider a = solid[i];
				if (!a.isTrigger) continue;
				for (int j = 0; j < solid.Count; j++)
				{
					Collider b = solid[j];
					if (i == j || (b.isTrigger && j < i)) continue;
					if ((bodies[i] == null && bodies[j] == null) || ReferenceEquals(bodies[i], bodies[j])) continue;
					if (!boxes[i].Intersects(boxes[j])) continue;
					Collider first = a.id < b.id ? a : b, second = a.id < b.id ? b : a;
					now[(first.id, second.id)] = new KeyValuePair<Collider, Collider>(first, second);
				}
			}
			var before = contacts;
			contacts = now;
			foreach (var pair in now)
				Tell(pair.Value.Key, pair.Value.Value, before.ContainsKey(pair.Key) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var pair in before)
				if (!now.ContainsKey(pair.Key)) Tell(pair.Value.Key, pair.Value.Value, "OnTriggerExit");
		}

		/// Both sides hear of the other: the collider's object and, if it is elsewhere, its Rigidbody's object.
		static void Tell(Collider a, Collider b, string message)
		{
			Deliver(a, b, message);
			Deliver(b, a, message);
		}
		static void Deliver(Collider to, Collider other, string message)
		{
			if (to.destroyed || to.gameObject.destroyed) return;
			Messages.Send(to.gameObject, message, other);
			Rigidbody rb = to.attachedRigidbody;
			if (rb != null && !ReferenceEquals(rb.gameObject, to.gameObject)) Messages.Send(rb.gameObject, message, other);
		}
	}
}
