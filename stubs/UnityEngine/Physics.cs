// Stand-in for the Unity engine's physics, plain: box and wheel colliders, raycasts by layer mask,
// rigid bodies under gravity whose box corners and wheel bottoms are kept out of static boxes,
// collision messages, and grounded wheels that roll the body along its heading.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

	public class Collider : Component {
		internal Rigidbody attachedRigidbody => transform.root.gameObject.GetComponent<Rigidbody>();

		internal virtual Vector3[] Corners () => new[] { transform.position };

		public Vector3 ClosestPointOnBounds (Vector3 position) {
			var c = Corners();
			return new Vector3(
				Mathf.Clamp(position.x, c.Min(p => p.x), c.Max(p => p.x)),
				Mathf.Clamp(position.y, c.Min(p => p.y), c.Max(p => p.y)),
				Mathf.Clamp(position.z, c.Min(p => p.z), c.Max(p => p.z)));
		}
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override Vector3[] Corners () {
			var corners = new Vector3[8];
			for (int i = 0; i < 8; i++) {
				var l = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
				corners[i] = transform.TransformPoint(center + new Vector3(l.x * size.x, l.y * size.y, l.z * size.z));
			}
			return corners;
		}

		/// <summary>How far a point lies below the box's top, when it is inside the box grown by skin.</summary>
		internal bool Holds (Vector3 point, float skin, out float depth) {
			Vector3 l = transform.InverseTransformPoint(point) - center;
			depth = size.y / 2 - l.y;
			return Mathf.Abs(l.x) <= size.x / 2 + skin && Mathf.Abs(l.y) <= size.y / 2 + skin && Mathf.Abs(l.z) <= size.z / 2 + skin;
		}

		internal bool Raycast (Ray ray, out float distance, out Vector3 normal) {
			Quaternion inv = Quaternion.Inverse(transform.rotation);
			Vector3 o = transform.InverseTransformPoint(ray.origin) - center, d = inv * ray.direction;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			normal = Vector3.zero;
			distance = 0;
			for (int a = 0; a < 3; a++) {
				float h = size[a] / 2;
				if (Mathf.Abs(d[a]) < 1e-8f) {
					if (Mathf.Abs(o[a]) > h) return false;
					continue;
				}
				float t1 = (-h - o[a]) / d[a], t2 = (h - o[a]) / d[a];
				if (Math.Min(t1, t2) > near) {
					near = Math.Min(t1, t2);
					var n = new float[3];
					n[a] = d[a] > 0 ? -1 : 1;
					normal = transform.rotation * new Vector3(n[0], n[1], n[2]);
				}
				far = Math.Min(far, Math.Max(t1, t2));
			}
			distance = near;
			return near >= 0 && near <= far;
		}
	}

	public class WheelCollider : Collider {
		public float radius = 0.5f;
		public float steerAngle, motorTorque;
		public float rpm { get; internal set; }
		public bool isGrounded { get; internal set; }

		internal Vector3 bottom => transform.position - transform.up * radius;
	}

	public struct JointSpring {
		public float spring, damper, targetPosition;
	}

	/// <summary>Holds its settings; no joint forces act here.</summary>
	public class HingeJoint : Component {
		public Vector3 anchor, connectedAnchor, axis = Vector3.right;
		public bool autoConfigureConnectedAnchor = true, useSpring;
		public float breakForce = float.PositiveInfinity, breakTorque = float.PositiveInfinity;
		public JointSpring spring;
	}

	public struct RaycastHit {
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform => collider.transform;
	}

	public struct ContactPoint {
		public Collider thisCollider, otherCollider;
		public Vector3 point, normal;
	}

	public class Collision {
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts;
		public Collider collider => contacts[0].otherCollider;
		public Transform transform => collider.transform;
	}

	public class Rigidbody : Component {
		public float mass = 1;
		public Vector3 velocity, angularVelocity, centerOfMass;
		public bool isKinematic;
		internal Dictionary<(Collider, Collider), Collision> touching = new Dictionary<(Collider, Collider), Collision>();

		/// <summary>A plain rotational inertia, the same about every axis.</summary>
		internal float inertia => mass;

		public Quaternion rotation { get => transform.rotation; set { transform.rotation = value; } }

		public void MoveRotation (Quaternion rot) { rotation = rot; }

		Vector3 worldCenterOfMass => transform.TransformPoint(centerOfMass);

		static float Scale (ForceMode mode, float mass) =>
			mode == ForceMode.Force ? Time.fixedDeltaTime / mass : mode == ForceMode.Impulse ? 1 / mass : mode == ForceMode.Acceleration ? Time.fixedDeltaTime : 1;

		public void AddForce (Vector3 force, ForceMode mode = ForceMode.Force) { velocity += force * Scale(mode, mass); }

		public void AddTorque (Vector3 torque, ForceMode mode = ForceMode.Force) { angularVelocity += torque * Scale(mode, inertia); }

		public void AddRelativeTorque (Vector3 torque, ForceMode mode = ForceMode.Force) => AddTorque(rotation * torque, mode);

		public void AddForceAtPosition (Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force) {
			AddForce(force, mode);
			AddTorque(Vector3.Cross(position - worldCenterOfMass, force), mode);
		}

		public Vector3 GetRelativePointVelocity (Vector3 relativePoint) =>
			velocity + Vector3.Cross(angularVelocity, rotation * relativePoint);

		Vector3 PointVelocity (Vector3 point) => velocity + Vector3.Cross(angularVelocity, point - worldCenterOfMass);

		/// <summary>Stops the point's motion into a surface of normal n with an impulse at the point;
		/// the impulse held so far never turns into a pull.</summary>
		float Stop (Vector3 point, Vector3 n, float held) {
			Vector3 rn = Vector3.Cross(point - worldCenterOfMass, n);
			float j = Math.Max(-held, -Vector3.Dot(PointVelocity(point), n) / (1 / mass + Vector3.Dot(rn, rn) / inertia));
			velocity += n * (j / mass);
			angularVelocity += rn * (j / inertia);
			return held + j;
		}

		internal void Step (float dt, BoxCollider[] boxes) {
			velocity += Physics.gravity * dt;
			transform.position += velocity * dt;
			float spin = angularVelocity.magnitude;
			if (spin > 1e-6f) rotation = (Quaternion.AngleAxis(spin * dt * Mathf.Rad2Deg, angularVelocity) * rotation).normalized;

			var mine = gameObject.GetComponentsInTree<Collider>();
			var contacts = new Dictionary<(Collider, Collider), List<ContactPoint>>();
			float push = 0;
			var pressed = new List<(Vector3 point, Vector3 normal)>();
			foreach (var box in boxes) {
				foreach (var own in mine) {
					if (Physics.ignored.Contains((Math.Min(own.gameObject.layer, box.gameObject.layer), Math.Max(own.gameObject.layer, box.gameObject.layer)))) continue;
					var points = own is WheelCollider w ? new[] { w.bottom } : own.Corners();
					foreach (var p in points) {
						if (!box.Holds(p, 0.02f, out float depth)) continue;
						Vector3 n = box.transform.up;
						if (own is WheelCollider wheel) {
							wheel.isGrounded = true;
						} else if (depth > -0.01f) {
							if (!contacts.ContainsKey((own, box))) contacts[(own, box)] = new List<ContactPoint>();
							contacts[(own, box)].Add(new ContactPoint { thisCollider = own, otherCollider = box, point = p, normal = n });
						}
						if (depth > 0) {
							push = Math.Max(push, depth);
							pressed.Add((p, n));
						}
					}
				}
			}
			var held = new float[pressed.Count];
			for (int i = 0; i < 8; i++) {
				for (int k = 0; k < pressed.Count; k++) held[k] = Stop(pressed[k].point, pressed[k].normal, held[k]);
			}
			transform.position += Vector3.up * push;
			Roll(mine.OfType<WheelCollider>().ToArray(), dt);
			if (contacts.Count > 0) {
				// Any box contact damps both velocities by 1 - 4·dt each step (0.92 at dt 0.02),
				// in place of the friction Unity works out from physic materials.
				float slow = Math.Max(0, 1 - 4 * dt);
				velocity *= slow;
				angularVelocity *= slow;
			}
			Report(contacts);
		}

		/// <summary>On grounded wheels the body keeps to its heading, turned by the wheels' steerAngle.</summary>
		void Roll (WheelCollider[] wheels, float dt) {
			var grounded = wheels.Where(w => w.isGrounded).ToArray();
			if (grounded.Length == 0) return;
			Vector3 heading = transform.forward;
			heading.y = 0;
			heading = heading.normalized;
			float speed = Vector3.Dot(velocity, heading);
			velocity = heading * speed + Vector3.up * velocity.y;
			float turn = 0;
			foreach (var w in grounded) {
				float z = transform.InverseTransformPoint(w.transform.position).z;
				if (Mathf.Abs(z) > 1e-3f) turn += MathF.Tan(w.steerAngle * Mathf.Deg2Rad) / z;
				w.rpm = speed / (2 * Mathf.PI * w.radius) * 60;
			}
			if (grounded.Length == wheels.Length) angularVelocity = transform.up * (speed * turn / grounded.Length);
		}

		void Report (Dictionary<(Collider, Collider), List<ContactPoint>> contacts) {
			foreach (var pair in touching.Keys.Except(contacts.Keys).ToArray()) {
				gameObject.Receive("OnCollisionExit", touching[pair]);
				touching.Remove(pair);
			}
			foreach (var c in contacts) {
				var collision = new Collision { contacts = c.Value.ToArray(), relativeVelocity = velocity };
				bool stay = touching.ContainsKey(c.Key);
				touching[c.Key] = collision;
				// Only this body's own object gets the collision message here, whereas in Unity
				// the other collider's object receives one too.
				gameObject.Receive(stay ? "OnCollisionStay" : "OnCollisionEnter", collision);
			}
		}
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		internal static HashSet<(int, int)> ignored = new HashSet<(int, int)>();

		public static void IgnoreLayerCollision (int layer1, int layer2, bool ignore = true) {
			var pair = (Math.Min(layer1, layer2), Math.Max(layer1, layer2));
			if (ignore) ignored.Add(pair);
			else ignored.Remove(pair);
		}

		/// <summary>
		/// Only box colliders are tested here, whereas Unity's raycast also hits sphere, capsule
		/// and mesh colliders.
		/// </summary>
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			hitInfo = default(RaycastHit);
			float best = maxDistance;
			bool hit = false;
			foreach (var box in Object.FindObjectsOfType<BoxCollider>()) {
				if ((layerMask & (1 << box.gameObject.layer)) == 0 || !box.Raycast(ray, out float d, out Vector3 n) || d > best) continue;
				best = d;
				hit = true;
				hitInfo = new RaycastHit { point = ray.origin + ray.direction * d, normal = n, distance = d, collider = box };
			}
			return hit;
		}

		/// <summary>
		/// queryTriggerInteraction is ignored here, whereas Unity uses it to choose whether trigger
		/// colliders can be hit.
		/// </summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction) =>
			Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);

		internal static void Step (float dt) {
			// Only boxes without a rigidbody at their root act as obstacles, so bodies never
			// collide with one another here, unlike Unity.
			var boxes = Object.FindObjectsOfType<BoxCollider>().Where(b => !b.attachedRigidbody).ToArray();
			foreach (var body in Object.FindObjectsOfType<Rigidbody>()) {
				foreach (var w in body.gameObject.GetComponentsInTree<WheelCollider>()) w.isGrounded = false;
				if (!body.isKinematic) body.Step(dt, boxes);
			}
		}
	}

	static class Tree {
		internal static T[] GetComponentsInTree<T> (this GameObject go) =>
			go.components.OfType<T>().Concat(go.transform.children.Where(c => c.gameObject.activeInHierarchy).SelectMany(c => c.gameObject.GetComponentsInTree<T>())).ToArray();
	}
}
