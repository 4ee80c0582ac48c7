// Stand-in for Unity's player loop (not a rebuild), with the few calls a host needs to drive it:
// the host builds each level in levelBuilder, then runs frames; the engine calls the scripts'
// Awake, Start and Update, runs coroutines, the plain physics and the destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		public const float frameTime = 0.02f;

		/// <summary>
		/// Builds level n from nothing; set by the host.
		/// </summary>
		public static Action<int> levelBuilder;
		public static bool quit;
		internal static int pendingLevel = -1;

		internal static List<GameObject> objects = new List<GameObject>();
		public static IReadOnlyList<GameObject> sceneObjects { get { return objects; } }

		class Routine { public MonoBehaviour owner; public IEnumerator steps; public float wait; }
		static List<Routine> routines = new List<Routine>();
		class Doomed { public Object target; public float left; }
		static List<Doomed> doomed = new List<Doomed>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public static void LoadLevel(int level) {
			objects.ForEach(Kill);
			objects.Clear();
			routines.Clear();
			doomed.Clear();
			Physics.Clear();
			levelBuilder(level);
			foreach(GameObject g in objects.Where(g => g.transform.parent == null).ToList()) {
				Wake(g);
			}
		}

		/// <summary>
		/// Takes an object and its children out of the scene, to be copied by Instantiate.
		/// </summary>
		public static GameObject Prefab(GameObject prefab) {
			objects.Remove(prefab);
			foreach(Transform child in prefab.transform.children) {
				Prefab(child.gameObject);
			}
			return prefab;
		}

		/// <summary>
		/// One frame; the host's input events, such as clicks, come after Start and before Update.
		/// </summary>
		public static void Frame(Action input = null) {
			StartAll();
			input?.Invoke();
			foreach(MonoBehaviour b in Behaviours().Where(b => b.started && Live(b))) {
				Call(b, "Update");
			}
			foreach(Routine r in routines.ToList()) {
				if(!r.owner || !r.owner.gameObject.activeInHierarchy) {
					routines.Remove(r);
				} else if((r.wait -= Time.deltaTime) <= 0) {
					Step(r);
				}
			}
			// What this frame made starts before the physics sees it.
			StartAll();
			Physics.Step();
			foreach(Doomed d in doomed.ToList()) {
				if((d.left -= Time.deltaTime) <= 0) {
					doomed.Remove(d);
					DestroyNow(d.target);
				}
			}
			if(pendingLevel >= 0) {
				int level = pendingLevel;
				pendingLevel = -1;
				LoadLevel(level);
			}
		}

		static List<MonoBehaviour> Behaviours() { return objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList(); }

		static void StartAll() {
			foreach(MonoBehaviour b in Behaviours().Where(b => Live(b) && !b.started)) {
				b.started = true;
				Call(b, "Start");
			}
		}

		static bool Live(MonoBehaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }

		/// <summary>
		/// Awake once, on each behaviour of an active object in the scene.
		/// </summary>
		internal static void Wake(GameObject g) {
			if(!objects.Contains(g) || !g.activeInHierarchy) {
				return;
			}
			foreach(MonoBehaviour b in g.GetComponents<MonoBehaviour>().Where(b => !b.awoken)) {
				b.awoken = true;
				Call(b, "Awake");
			}
			foreach(Transform child in g.transform.children.ToList()) {
				Wake(child.gameObject);
			}
		}

		internal static void Call(MonoBehaviour b, string name, object value = null) {
			if(!methods.TryGetValue((b.GetType(), name), out MethodInfo m)) {
				for(Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType) {
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
				}
				methods[(b.GetType(), name)] = m;
			}
			m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps) {
			var r = new Routine { owner = owner, steps = steps };
			routines.Add(r);
			Step(r);
		}

		static void Step(Routine r) {
			if(!r.steps.MoveNext()) {
				routines.Remove(r);
			} else {
				r.wait = r.steps.Current is WaitForSeconds w ? w.seconds : 0;
			}
		}

		internal static void Destroy(Object obj, float t) {
			if(obj) {
				doomed.Add(new Doomed { target = obj, left = t });
			}
		}

		static void DestroyNow(Object obj) {
			if(obj is GameObject g) {
				g.transform.parent?.children.Remove(g.transform);
				Remove(g);
			} else if(obj is Component c) {
				c.gameObject.components.Remove(c);
			}
			obj.destroyed = true;
		}

		static void Remove(GameObject g) {
			objects.Remove(g);
			Kill(g);
			g.transform.children.ForEach(c => Remove(c.gameObject));
		}

		static void Kill(GameObject g) {
			g.destroyed = true;
			g.components.ForEach(c => c.destroyed = true);
		}
	}
}
