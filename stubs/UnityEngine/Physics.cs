// Stand-in for Unity's physics (not a physics engine): bodies fall under gravity, and colliders
// are spheres that report their first contact.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Rigidbody : Component {
		public float mass = 1;
		public bool useGravity = true;
		public Vector3 velocity;

		/// <summary>
		/// A force over one physics step of 0.02 s.
		/// </summary>
		public void AddForce(Vector3 force) { velocity += force / mass * Engine.frameTime; }
	}

	public class Collider : Behaviour {
		// The scene sets the radius of the sphere that stands for the shape.
		public float radius = 0.5f;
	}

	public class CapsuleCollider : Collider { }

	public struct ContactPoint {
		public Vector3 point;
	}

	public class Collision {
		public Collider collider;
		public GameObject gameObject;
		public ContactPoint[] contacts;
	}

	public static class Physics {
		static HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>(), touching = new HashSet<(Collider, Collider)>();

		public static void IgnoreCollision(Collider collider1, Collider collider2) {
			ignored.Add((collider1, collider2));
			ignored.Add((collider2, collider1));
		}

		internal static void Clear() {
			ignored.Clear();
			touching.Clear();
		}

		/// <summary>
		/// Moves the bodies, then calls OnCollisionEnter on both sides of each new contact.
		/// </summary>
		internal static void Step() {
			List<GameObject> live = Engine.objects.Where(g => g.activeInHierarchy).ToList();
			foreach(Rigidbody body in live.SelectMany(g => g.GetComponents<Rigidbody>())) {
				if(body.useGravity) {
					body.velocity.y -= 9.81f * Time.deltaTime;
				}
				body.transform.position += body.velocity * Time.deltaTime;
			}
			List<Collider> colliders = live.SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled).ToList();
			var now = new HashSet<(Collider, Collider)>();
			for(int i = 0; i < colliders.Count; i++) {
				for(int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders[i], b = colliders[j];
					Vector3 d = b.transform.position - a.transform.position;
					if(a.gameObject == b.gameObject || ignored.Contains((a, b)) || d.magnitude > a.radius + b.radius
					   || !a.GetComponent<Rigidbody>() && !b.GetComponent<Rigidbody>()) {
						continue;
					}
					now.Add((a, b));
					if(!touching.Contains((a, b))) {
						var contact = new[] { new ContactPoint { point = a.transform.position + d.normalized * a.radius } };
						a.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = b, gameObject = b.gameObject, contacts = contact });
						b.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = a, gameObject = a.gameObject, contacts = contact });
					}
				}
			}
			touching = now;
		}
	}
}
