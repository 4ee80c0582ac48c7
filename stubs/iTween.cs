// Replacement for the iTween animation package (no registry serves it), with only what the game
// calls. Each tween is a component that advances with Time.deltaTime, so it freezes with the game,
// and sends its "oncomplete" to the object when it ends.
using System.Collections;
using UnityEngine;

/// <summary>
/// Each launch adds one iTween component to the object. The component waits out its delay, takes
/// its start, then moves, turns or fades toward the target on each Update, and removes itself when
/// its time runs out. When the hash names no ease, easing here is linear, unlike iTween, whose
/// default ease is easeOutExpo. Only an EaseType.easeInOutExpo enum value eases here, while iTween
/// also reads ease names given as strings.
/// </summary>
public class iTween : MonoBehaviour {

	public enum EaseType { linear, easeInOutExpo }

	string kind;
	Hashtable args;
	float delay, time, elapsed;
	bool begun;
	Vector3 amount, from, to;

	public static Hashtable Hash(params object[] args) {
		var hash = new Hashtable();
		for(int i = 0; i < args.Length; i += 2) {
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move"); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, "moveby"); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotate"); }
	public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, args, "rotateadd"); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, args, "fade"); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, "shake"); }

	/// <summary>
	/// Ends all of the object's tweens at once, with no oncomplete.
	/// </summary>
	public static void Stop(GameObject target) {
		foreach(iTween tween in target.GetComponents<iTween>()) {
			tween.enabled = false;
			Destroy(tween);
		}
	}

	static void Launch(GameObject target, Hashtable args, string kind) {
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.delay = Get(args, "delay", 0);
		tween.time = Get(args, "time", 1);
		tween.amount = new Vector3(Get(args, "x", 0), Get(args, "y", 0), Get(args, "z", 0));
	}

	static float Get(Hashtable args, string key, float value) { return args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : value; }

	void Update() {
		if(delay > 0) {
			delay -= Time.deltaTime;
			return;
		}
		if(!begun) {
			begun = true;
			Begin();
		}
		elapsed = Mathf.Min(elapsed + Time.deltaTime, time);
		float t = Ease(elapsed / time);
		switch(kind) {
		case "fade":
			Tint().a = from.x + (Get(args, "alpha", 0) - from.x) * t;
			break;
		case "shake":
			Vector3 shake = new Vector3(Random.Range(-1f, 1f) * amount.x, Random.Range(-1f, 1f) * amount.y, Random.Range(-1f, 1f) * amount.z);
			transform.position = Mix(transform.position, from + shake * (1 - t), 1);
			break;
		case "rotate":
		case "rotateadd":
			transform.eulerAngles = Mix(transform.eulerAngles, to, t);
			break;
		default:
			transform.position = Mix(transform.position, to, t);
			break;
		}
		if(elapsed >= time) {
			enabled = false;
			Destroy(this);
			if(args["oncomplete"] is string message) {
				gameObject.SendMessage(message);
			}
		}
	}

	// The start is taken when the delay is over.
	void Begin() {
		from = kind == "fade" ? new Vector3(Tint().a, 0, 0) : kind.StartsWith("rotate") ? transform.eulerAngles : transform.position;
		switch(kind) {
		case "move":
			to = amount;
			break;
		case "rotate":
			to = from + new Vector3(Mathf.DeltaAngle(from.x, amount.x), Mathf.DeltaAngle(from.y, amount.y), Mathf.DeltaAngle(from.z, amount.z));
			break;
		default:
			to = from + amount;
			break;
		}
	}

	// Only the axes that the tween names move.
	Vector3 Mix(Vector3 current, Vector3 target, float t) {
		return new Vector3(args.ContainsKey("x") ? from.x + (target.x - from.x) * t : current.x,
			args.ContainsKey("y") ? from.y + (target.y - from.y) * t : current.y,
			args.ContainsKey("z") ? from.z + (target.z - from.z) * t : current.z);
	}

	ref Color Tint() {
		GUITexture texture = GetComponent<GUITexture>();
		if(texture) {
			return ref texture.color;
		}
		GUIText text = GetComponent<GUIText>();
		if(text) {
			return ref text.color;
		}
		return ref GetComponent<Renderer>().material.color;
	}

	float Ease(float t) {
		if(!(args["easetype"] is EaseType e && e == EaseType.easeInOutExpo) || t <= 0 || t >= 1) {
			return t;
		}
		return t < 0.5f ? Mathf.Pow(2, 20 * t - 10) / 2 : (2 - Mathf.Pow(2, 10 - 20 * t)) / 2;
	}
}
