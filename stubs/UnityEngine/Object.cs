// Stand-in for Unity's engine (not a rebuild): objects, components, the transform hierarchy and
// behaviours, as the game's scripts use them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		internal bool destroyed;

		public virtual string name { get; set; }

		// A destroyed object, like a missing one, is false.
		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		public static void Destroy(Object obj, float t = 0) { Engine.Destroy(obj, t); }

		/// <summary>
		/// Copies the whole hierarchy with its components; fields that point inside the original
		/// point into the copy.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<Object, Object>();
			GameObject copy = Copy(original, null, map);
			copy.name += "(Clone)";
			foreach(Component c in map.Values.OfType<Component>()) {
				for(System.Type t = c.GetType(); t != typeof(Object); t = t.BaseType) {
					foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if(f.GetValue(c) is Object o && map.TryGetValue(o, out Object to)) {
							f.SetValue(c, to);
						}
					}
				}
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Wake(copy);
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map) {
			var copy = new GameObject(original.name) { activeSelf = original.activeSelf };
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			foreach(Component c in original.components.Where(c => !(c is Transform))) {
				// This is a shallow copy: arrays and lists held in fields stay shared with the
				// original, unlike Unity, which copies serialized ones.
				var k = (Component)c.MemberwiseClone();
				k.gameObject = copy;
				if(k is MonoBehaviour b) {
					b.awoken = b.started = false;
				}
				copy.components.Add(k);
				map[c] = k;
			}
			foreach(Transform child in original.transform.children) {
				Copy(child.gameObject, copy.transform, map);
			}
			return copy;
		}
	}

	public class GameObject : Object {
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool activeSelf = true;

		/// <summary>
		/// A new object belongs to the loaded scene.
		/// </summary>
		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy {
			get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			// Only Awake is called. Unity also calls OnEnable and OnDisable when activity changes,
			// which this stub never does.
			activeSelf = value;
			Engine.Wake(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : class { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() where T : class { return components.OfType<T>().ToArray(); }

		public T GetComponentInChildren<T>() where T : class {
			return GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		}

		/// <summary>
		/// Calls the method of that name, private ones too, on each behaviour; silent where none has it.
		/// </summary>
		public void SendMessage(string methodName, object value = null) {
			// Unity by default logs an error when no behaviour has the method; here nothing
			// happens.
			foreach(MonoBehaviour b in GetComponents<MonoBehaviour>()) {
				Engine.Call(b, methodName, value);
			}
		}

		/// <summary>
		/// Finds active objects only.
		/// </summary>
		public static GameObject Find(string name) {
			return Engine.objects.Find(g => g.name == name && g.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : class { return gameObject.GetComponents<T>(); }
	}

	/// <summary>
	/// Children move and turn with their parent.
	/// </summary>
	public class Transform : Component {
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>
		/// Setting the parent keeps the world position and rotation.
		/// </summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position {
			// The parent's scale is ignored here, unlike Unity, where it scales the local
			// position.
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = (parent == null ? value : Quaternion.Inverse(parent.rotation) * value).normalized; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }

		public Transform FindChild(string name) { return children.Find(c => c.name == name); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) {
			Engine.StartCoroutine(this, routine);
			return new Coroutine();
		}
	}

	public class Coroutine { }

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
