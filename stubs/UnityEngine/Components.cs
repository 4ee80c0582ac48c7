// Stand-in for Unity's engine (not a rebuild): text, rendering, GUI, camera, sound and animation
// components. Nothing is drawn or heard; they keep the state that the scripts set and read.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Font : Object {
		public Material material;
	}

	public class Texture : Object { }

	public class AudioClip : Object { }

	// A value, so that each copied renderer fades its own material.
	public struct Material {
		public Color color;
		public Texture mainTexture;
	}

	public struct Bounds {
		public Vector3 size;
	}

	public class TextMesh : Component {
		public string text;
		public Font font;
		public Color color = Color.white;
	}

	public class Renderer : Component {
		public Material material = new Material { color = Color.white };
		public Bounds bounds;
	}

	public class GUIText : Behaviour {
		public string text;
		public int fontSize;
		public Vector2 pixelOffset;
		public Color color = Color.white;
	}

	public class GUITexture : Behaviour {
		public Rect pixelInset;
		public Color color = Color.white;
		public Texture texture;

		/// <summary>
		/// The inset is placed at the object's position in the viewport.
		/// </summary>
		public bool HitTest(Vector3 screenPosition) {
			float x = transform.position.x * Screen.width + pixelInset.x, y = transform.position.y * Screen.height + pixelInset.y;
			return screenPosition.x >= x && screenPosition.x <= x + pixelInset.width && screenPosition.y >= y && screenPosition.y <= y + pixelInset.height;
		}
	}

	public class Camera : Behaviour {
		public static Camera main {
			get { return Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public void Play() { }
		public void PlayOneShot(AudioClip clip) { }
	}

	public static class AudioListener {
		public static float volume = 1;
		public static bool pause;
	}

	public struct AnimatorStateInfo {
		internal string state;
		public bool IsName(string name) { return name == state; }
	}

	/// <summary>
	/// Setting a bool true plays the state of that name for a 0.5 s clip, then goes back to Idle.
	/// </summary>
	public class Animator : MonoBehaviour {
		Dictionary<string, bool> bools;
		string state = "Idle";
		float left;

		public void SetBool(string name, bool value) {
			// Made on first use, so that copies of a prefab do not share one.
			(bools = bools ?? new Dictionary<string, bool>())[name] = value;
			if(value) {
				state = name;
				left = 0.5f;
			}
		}

		public bool GetBool(string name) { return bools != null && bools.TryGetValue(name, out bool value) && value; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = state }; }

		void Update() {
			if(state != "Idle" && (left -= Time.deltaTime) <= 0) {
				state = "Idle";
			}
		}
	}
}
