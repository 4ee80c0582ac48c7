using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine is one per process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game in its menu, as on a phone that never ran it, and plays it through the
/// example's host, phone held upright.
/// </summary>
public abstract class Play {
	protected readonly StringWriter output = new StringWriter();

	protected Play() {
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		AudioListener.volume = 1;
		AudioListener.pause = false;
		Console.SetOut(output);
		Host.Start(1);
		Do("tilt 90 0 0");
	}

	protected static void Do(params string[] commands) {
		foreach(string command in commands) {
			Host.Do(command);
		}
	}

	protected int Count(string printed) { return output.ToString().Split('\n').Count(l => l.StartsWith(printed)); }

	protected static GameObject Find(string name) { return GameObject.Find(name); }

	// Active or not.
	protected static GameObject Any(string name) { return Engine.sceneObjects.First(g => g.name == name); }

	protected static string Text(string name) { return Any(name).GetComponent<TextMesh>().text; }
	protected static int Points { get { return int.Parse(Find("points").GetComponent<GUIText>().text); } }
	protected static Transform Camera { get { return Find("Main Camera").transform; } }

	protected static void StartLevel() { Do("click Play", "wait 0.02"); }

	// Plays on until the condition holds.
	protected static void Until(Func<bool> done, float seconds = 120) {
		for(int i = 0; i < seconds / Engine.frameTime && !done(); i++) {
			Engine.Frame();
		}
		Assert.True(done());
	}

	protected static GameObject WaitFor(string name) {
		Until(() => Find(name));
		return Find(name);
	}

	// Turns the phone so that the camera looks at the target, raised by lift.
	protected static void Face(Vector3 target, float lift = 0) {
		Vector3 d = target + new Vector3(0, lift, 0) - Camera.position;
		double yaw = Math.Atan2(d.x, d.z) * 180 / Math.PI, pitch = Math.Atan2(-d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI;
		Do(FormattableString.Invariant($"tilt {90 - pitch} 0 {-yaw}"));
	}

	// Throws a rock with a tap, then puts it where the target is, as a well aimed throw would.
	protected static void ThrowAt(GameObject target) {
		Do("tap 640 360");
		Engine.sceneObjects.Last(g => g.name == "Rock(Clone)").transform.position = target.transform.position;
		Do("wait 0.02");
	}
}
