using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does Unity's part for the game: loads the scenes, runs frames of 0.02 s and turns the player's
/// commands into input.
/// </summary>
public static class Host {

	static bool loaded;

	public static void Start(int? seed = null) {
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		if(seed.HasValue) {
			UnityEngine.Random.seed = seed.Value;
		}
		Engine.quit = false;
		Engine.levelBuilder = level => {
			Scenes.Build(level);
			Console.WriteLine("level " + level);
			loaded = true;
		};
		Engine.LoadLevel(0);
		FirstFrame();
	}

	// The player first sees a level after its first frame, once its scripts have started.
	static void FirstFrame() {
		if(loaded && !Engine.quit) {
			loaded = false;
			Engine.Frame();
		}
	}

	/// <summary>
	/// Runs one command of the README; false once the game has quit.
	/// </summary>
	public static bool Do(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string name = words.Length > 1 ? line.Trim().Substring(words[0].Length).Trim() : "";
		float[] n = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0)
			.Concat(new float[3]).ToArray();
		switch(words.FirstOrDefault()) {
		case null:
			break;
		case "click":
			Engine.Frame(() => {
				GameObject target = GameObject.Find(name);
				if(!target) {
					Console.WriteLine("nothing active is named " + name);
					return;
				}
				target.SendMessage("OnMouseDown");
				target.SendMessage("OnMouseUp");
			});
			break;
		case "tap":
			Input.mousePosition = new Vector3(n[0], n[1], 0);
			Input.mouseHeld = Input.mousePressed = true;
			Input.touches = new[] { new Touch { phase = TouchPhase.Ended, position = new Vector2(n[0], n[1]) } };
			Engine.Frame();
			Input.mouseHeld = Input.mousePressed = false;
			Input.touches = new Touch[0];
			break;
		case "stick":
			GameObject stick = GameObject.Find("JoystickControl");
			if(stick) {
				stick.GetComponent<CNJoystick>().Hold(new Vector3(n[0], n[1], 0));
			} else {
				Console.WriteLine("no joystick is shown");
			}
			break;
		case "tilt":
			// As a phone reports it: raised by x from lying flat, rolled by y, then turned about the
			// vertical by z (right-handed, so negative turns right).
			Input.gyro.attitude = Quaternion.Euler(0, 0, n[2]) * Quaternion.Euler(n[0], 0, 0) * Quaternion.Euler(0, n[1], 0);
			break;
		case "wait":
			for(int i = 0; i < Math.Round(n[0] / Engine.frameTime) && !Engine.quit; i++) {
				Engine.Frame();
			}
			break;
		case "show":
			Console.WriteLine(Show(name));
			break;
		default:
			Console.WriteLine("unknown command: " + line);
			break;
		}
		FirstFrame();
		if(Engine.quit) {
			Console.WriteLine("quit");
		}
		return !Engine.quit;
	}

	/// <summary>
	/// One line on the objects of that name, active or not.
	/// </summary>
	public static string Show(string name) {
		var all = Engine.sceneObjects.Where(g => g.name == name).ToList();
		if(all.Count == 0) {
			return name + ": none";
		}
		GameObject g = all.FirstOrDefault(o => o.activeInHierarchy) ?? all[0];
		string line = $"{name}: {all.Count} ({all.Count(o => o.activeInHierarchy)} active), position {g.transform.position}, "
			+ $"angles {g.transform.eulerAngles}, scale {g.transform.localScale}";
		TextMesh mesh = g.GetComponent<TextMesh>();
		GUIText text = g.GetComponent<GUIText>();
		GUITexture texture = g.GetComponent<GUITexture>();
		Renderer renderer = g.GetComponent<Renderer>();
		if(mesh || text) {
			line += ", text \"" + (mesh ? mesh.text : text.text) + "\"";
		}
		if(texture || text || renderer) {
			line += $", alpha {(texture ? texture.color : text ? text.color : renderer.material.color).a:0.##}";
		}
		Texture image = texture ? texture.texture : renderer ? renderer.material.mainTexture : null;
		if(image) {
			line += ", texture " + image.name;
		}
		return line;
	}
}
