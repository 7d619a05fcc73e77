// Stand-in for Unity's static services (UnityEngine): time, touch, key and axis input, level
// loading, resources, PlayerPrefs and the log. The start sets the input and registers the
// resources; everything else is as the scripts call it.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Time {
		public static float deltaTime { get { return 0.02f; } }
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float time { get; internal set; }
	}

	/// <summary>One finger, id 0; on a phone it is also mouse button 0.</summary>
	public static class Input {
		static Touch? finger;
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static int touchCount { get { return finger == null ? 0 : 1; } }
		public static Touch GetTouch(int index) { return finger.Value; }
		public static Vector3 mousePosition { get; private set; }
		static bool Phase(TouchPhase phase) { return finger != null && finger.Value.phase == phase; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && Phase(TouchPhase.Began); }
		public static bool GetMouseButtonUp(int button) { return button == 0 && Phase(TouchPhase.Ended); }
		public static bool GetKey(KeyCode key) { return held.Contains(key) || key == KeyCode.Mouse0 && finger != null && !Phase(TouchPhase.Ended); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key) || key == KeyCode.Mouse0 && GetMouseButtonDown(0); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key) || key == KeyCode.Mouse0 && GetMouseButtonUp(0); }
		public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0; }

		/// <summary>Puts the finger down at p, or moves it there.</summary>
		public static void SetTouch(Vector2 p) {
			TouchPhase phase = finger == null || Phase(TouchPhase.Began) ? TouchPhase.Began : TouchPhase.Moved;
			finger = new Touch { fingerId = 0, position = p, phase = phase };
			mousePosition = p;
		}
		public static void EndTouch() {
			if (finger != null) finger = new Touch { fingerId = 0, position = finger.Value.position, phase = TouchPhase.Ended };
		}
		public static void SetKey(KeyCode key, bool isDown) {
			if (isDown && held.Add(key)) down.Add(key);
			if (!isDown && held.Remove(key)) up.Add(key);
		}
		public static void SetAxis(string name, float value) { axes[name] = value; }

		internal static void EndFrame() {
			down.Clear();
			up.Clear();
			if (Phase(TouchPhase.Ended)) finger = null;
			else if (finger != null) finger = new Touch { fingerId = 0, position = finger.Value.position, phase = TouchPhase.Stationary };
		}
	}

	public static class Application {
		internal static string levelToLoad;
		/// <summary>The level loads at the start of the next frame, as in Unity.</summary>
		public static void LoadLevel(string name) { levelToLoad = name; }
		public static void OpenURL(string url) { Console.WriteLine("[url] " + url); }
		public static void Quit() { Console.WriteLine("[quit]"); Engine.quit = true; }
	}

	public static class Resources {
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static Object Load(string path) { return assets.TryGetValue(path, out Object o) ? o : null; }
		/// <summary>Registers an asset; a GameObject becomes a prefab, outside every scene.</summary>
		public static void Add(string path, Object asset) {
			assets[path] = asset;
			if (asset is GameObject g) Engine.objects.Remove(g);
		}
	}

	public static class PlayerPrefs {
		public static readonly SortedDictionary<string, object> all = new SortedDictionary<string, object>();
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return all.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static string GetString(string key, string defaultValue) { return all.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { all[key] = value; }
		public static void SetString(string key, string value) { all[key] = value; }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}
}
