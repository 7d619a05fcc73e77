// The start: it does Unity's part for the game. It builds each scene as it loads, runs the frames
// and turns the commands on standard input, one a line, into touches, keys and axes.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program {
	public static void Main() {
		// Makes the float and Vector3 text that show and prefs print use a dot for decimals
		// whatever the machine's locale; Number passes the culture itself as well.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Start();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) Run(line);
	}

	/// <summary>Registers the scenes and the resources, then loads the title scene.</summary>
	public static void Start() {
		// Frame hands a pending level to sceneBuilder, so this has to be set before the first
		// Frames call below.
		Engine.sceneBuilder = Scenes.Build;
		Resources.Add("housead", new GameObject("housead"));
		// Each sound gets a half-second clip; SoundEffect.PlayEffect reads clip.length to time the
		// destruction of its AudioSource.
		foreach (string sound in new[] { "ps_Explo", "ps_Star", "ps_Bell", "ps_Lose", "ps_HitWindow" }) {
			Resources.Add(sound, new AudioClip(sound, 0.5f));
		}
		Application.LoadLevel("GameStart");
		// One frame builds the title scene and runs every Start, so the buttons are in place
		// before the first command is read.
		Frames(1);
	}

	static void Frames(int count) {
		for (int i = 0; i < count && !Engine.quit; i++) Engine.Frame();
	}

	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	/// <summary>Where a button or a UI object sits on the screen.</summary>
	static Vector2 ScreenPoint(GameObject g) {
		tk2dButton button = g.GetComponent<tk2dButton>();
		// A tk2dButton's world position goes through its camera to pixels: StartButton at (0, 120)
		// under the title camera at the origin gives (480, 440). Other objects, such as UI
		// objects, already hold pixel positions.
		return button ? button.viewCamera.WorldToScreenPoint(g.transform.position) : g.transform.position;
	}

	public static void Run(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		string rest = string.Join(" ", words.Skip(1));
		// All the text after the command word is taken as one object name and searched among
		// active objects only; for commands that take numbers this simply finds nothing.
		GameObject named = GameObject.Find(rest);
		if ((words[0] == "tap" || words[0] == "press" || words[0] == "show") && !named) {
			Console.WriteLine("no object " + rest);
			return;
		}
		Vector2 point = named ? ScreenPoint(named) : default;
		// The bounds are the 960 by 640 screen that the pixel cameras map to.
		if ((words[0] == "tap" || words[0] == "press") && (point.x < 0 || point.x > 960 || point.y < 0 || point.y > 640)) {
			Console.WriteLine(rest + " is off screen");
			return;
		}
		switch (words[0]) {
			// The finger stays down for one frame and lifts on the next, so a frame always passes
			// between press and release.
			case "tap": Input.SetTouch(point); Frames(1); Input.EndTouch(); Frames(1); break;
			case "press": Input.SetTouch(point); Frames(1); break;
			case "touch": Input.SetTouch(new Vector2(Number(words[1]), Number(words[2]))); Frames(1); break;
			// Moves the touch by the two numbers, in pixels, from Input.mousePosition.
			case "drag": Input.SetTouch(Input.mousePosition + new Vector3(Number(words[1]), Number(words[2]), 0)); Frames(1); break;
			case "lift": Input.EndTouch(); Frames(1); break;
			case "key": Input.SetKey(Enum.Parse<KeyCode>(rest), true); Frames(1); Input.SetKey(Enum.Parse<KeyCode>(rest), false); Frames(1); break;
			case "hold": Input.SetKey(Enum.Parse<KeyCode>(rest), true); Frames(1); break;
			case "release": Input.SetKey(Enum.Parse<KeyCode>(rest), false); Frames(1); break;
			// Axis names may hold spaces: every word but the last is the name and the last is the
			// value. No frame runs, so the value first acts on the next command that advances
			// time.
			case "axis": Input.SetAxis(string.Join(" ", words.Skip(1).SkipLast(1)), Number(words.Last())); break;
			// Seconds become frames: wait 1 with a deltaTime of 0.02 would run 50 frames.
			case "wait": Frames((int)Math.Round(Number(rest) / Time.deltaTime)); break;
			case "show": Show(named); break;
			case "prefs": foreach (var pref in PlayerPrefs.all) Console.WriteLine(pref.Key + " = " + pref.Value); break;
			case "load": Application.LoadLevel(rest); Frames(1); break;
			default: Console.WriteLine("unknown command " + words[0]); break;
		}
	}

	static void Show(GameObject g) {
		Transform t = g.transform;
		Console.WriteLine($"{g.name}: position {t.position} rotation {t.eulerAngles} scale {t.localScale}");
		// The Transform is left out because its values are already on the line above.
		foreach (Component c in g.GetComponents<Component>().Where(c => !(c is Transform))) {
			var fields = c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance);
			Console.WriteLine($"  {c.GetType().Name}: " + string.Join(", ", fields.Select(f => f.Name + " " + Text(f.GetValue(c)))));
		}
	}

	static string Text(object value) {
		// Strings are IEnumerable too, so they are kept whole; other collections print as
		// bracketed lists, each element going through Text again.
		if (value is IEnumerable list && !(value is string)) return "[" + string.Join(", ", list.Cast<object>().Select(Text)) + "]";
		return value == null ? "null" : value.ToString();
	}
}
