// Stand-in for Unity's engine (not a rebuild): input, time, screen, application and saved
// preferences. The host sets the input for each frame.
using System.Collections.Generic;

namespace UnityEngine {

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	public class Gyroscope {
		public bool enabled;
		public Quaternion attitude = Quaternion.identity;
	}

	public static class Input {
		public static Vector3 mousePosition;
		// Set by the host: the button held this frame, and pressed down this frame.
		public static bool mouseHeld, mousePressed;
		public static Touch[] touches = new Touch[0];
		public static Gyroscope gyro = new Gyroscope();

		public static bool GetMouseButton(int button) { return mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return mousePressed; }
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime { get { return Engine.frameTime * timeScale; } }
	}

	public static class Screen {
		public static int width = 1280, height = 720;
	}

	public static class Application {
		public static bool isEditor { get { return false; } }

		/// <summary>
		/// The level is replaced at the end of the frame; the rest of the frame sees the old one.
		/// </summary>
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }

		public static void Quit() { Engine.quit = true; }
	}

	/// <summary>
	/// Kept in memory for the run.
	/// </summary>
	public static class PlayerPrefs {
		static Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue = 0) { return prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static string GetString(string key) { return prefs.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static void DeleteAll() { prefs.Clear(); }
	}
}
