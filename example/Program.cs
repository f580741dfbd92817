// The start: plays Unity's part for Kick the Boss. Builds the scenes, runs the frame loop in game time and reads
// commands, one a line, from standard input (see the README).
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scenes.Boot();
		TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		string line;
		while (!Host.QuitRequested && (line = input.ReadLine()) != null) {
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) {
				continue;
			}
			Console.WriteLine("> " + line);
			if (!Run(line)) {
				break;
			}
		}
		return 0;
	}

	// Runs one command; false when the game is to end.
	public static bool Run(string line)
	{
		string[] words = line.Split(' ', 2);
		string rest = words.Length > 1 ? words[1].Trim() : "";
		string[] args = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words[0]) {
		case "wait":
			Host.Run(Number(args[0]));
			break;
		case "tap":
			Touches(new Vector2(Number(args[0]), Number(args[1])), new Vector2(Number(args[0]), Number(args[1])), 0f);
			break;
		case "hold":
			Touches(new Vector2(Number(args[0]), Number(args[1])), new Vector2(Number(args[0]), Number(args[1])), Number(args[2]));
			break;
		case "swipe":
			Touches(new Vector2(Number(args[0]), Number(args[1])), new Vector2(Number(args[2]), Number(args[3])), 0.15f);
			break;
		case "down":
			Down(new Vector2(Number(args[0]), Number(args[1])));
			break;
		case "move":
			Move(new Vector2(Number(args[0]), Number(args[1])), 0.15f);
			break;
		case "up":
			Up();
			break;
		case "press": {
			// PATH [S]: a tap, or a finger held S seconds on the control before it is lifted.
			float seconds = 0f;
			string path = rest;
			int space = rest.LastIndexOf(' ');
			if (Host.Find(rest) == null && space > 0 && float.TryParse(rest.Substring(space + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {
				path = rest.Substring(0, space);
			}
			AutoSpriteControlBase control = Control<AutoSpriteControlBase>(path);
			if (control != null && !Reachable(control)) {
				Console.WriteLine("can't be reached: " + path);
				break;
			}
			if (control != null && seconds > 0f) {
				control.Pointer(POINTER_INFO.INPUT_EVENT.PRESS);
				for (int i = 0; i < (int)Math.Round(seconds * 60f); i++) {
					Host.Step();
					control.Pointer(POINTER_INFO.INPUT_EVENT.NO_CHANGE);
				}
				control.Release();
			} else if (control != null) {
				control.Tap();
			}
			Host.Step();
			break;
		}
		case "key":
			Input.SetKeyDown(rest);
			Host.Step();
			break;
		case "hit": {
			// A and B may hold spaces ("Bottom Wall"): A is the first words that name an object, B the rest.
			GameObject a = null, b = null;
			for (int n = 1; n < args.Length && (a == null || b == null); n++) {
				a = Host.Find(string.Join(" ", args, 0, n));
				b = Host.Find(string.Join(" ", args, n, args.Length - n));
			}
			if (a == null || b == null) {
				Console.WriteLine("no object: " + rest);
			} else {
				Host.ReportContact(a, b);
				Host.Step();
			}
			break;
		}
		case "show": {
			SpriteText text = Control<SpriteText>(rest);
			if (text != null) {
				Console.WriteLine(rest + ": " + text.Text);
			}
			break;
		}
		case "pause":
		case "resume":
			Host.Pause(words[0] == "pause");
			Host.Step();
			break;
		case "quit":
			Host.Quit();
			return false;
		default:
			Console.WriteLine("unknown command: " + words[0]);
			break;
		}
		return !Host.QuitRequested;
	}

	static T Control<T>(string path) where T : Component
	{
		GameObject go = Host.Find(path);
		T control = go != null ? go.GetComponent<T>() : null;
		if (control == null) {
			Console.WriteLine("no " + typeof(T).Name + ": " + path);
		}
		return control;
	}

	// Where a player can touch it: active, enabled, not hidden, not under a dismissed panel (but for the closed menu's
	// own Main Menu button, left at its edge), on the screen of a camera that shows its layer (an item of a scroll list
	// where the list is: the player scrolls it into view) and not behind a control sized by the game (an alert panel's
	// FakeButton, set in front of everything, takes every touch but its own panel's).
	static bool Reachable(AutoSpriteControlBase control)
	{
		if (!control.gameObject.activeInHierarchy || !control.enabled || !control.controlIsEnabled || control.IsHidden()) {
			return false;
		}
		Vector3 position = control.transform.position;
		for (Transform t = control.transform; t != null; t = t.parent) {
			if (t.GetComponent<UIScrollList>() != null) {
				position = t.position;
			}
			UIPanel panel = t.GetComponent<UIPanel>();
			if (panel != null && !panel.isShown && !(t == control.transform.parent && control.name == "Main Menu")) {
				return false;
			}
		}
		foreach (AutoSpriteControlBase other in UnityEngine.Object.FindSceneObjectsOfType(typeof(AutoSpriteControlBase))) {
			Vector3 front = other.transform.position;
			if (other.width > 0f && other.enabled && !other.IsHidden() && front.z <= position.z && other.transform.parent != control.transform.parent
				&& Mathf.Abs(position.x - front.x) <= other.width / 2f && Mathf.Abs(position.y - front.y) <= other.height / 2f) {
				return false;
			}
		}
		foreach (Camera camera in UnityEngine.Object.FindSceneObjectsOfType(typeof(Camera))) {
			Vector3 point = camera.WorldToScreenPoint(position);
			if (camera.enabled && (camera.cullingMask & (1 << control.gameObject.layer)) != 0
				&& point.x >= 0f && point.x <= Screen.width && point.y >= 0f && point.y <= Screen.height) {
				return true;
			}
		}
		return false;
	}

	// A finger put down at FROM, moved to TO and lifted after SECONDS (at least one frame down).
	static void Touches(Vector2 from, Vector2 to, float seconds)
	{
		Down(from);
		Move(to, seconds);
		Up();
	}

	// The finger put down; it stays down, other commands between, until it is lifted.
	static void Down(Vector2 at)
	{
		Input.SetTouches(new Touch { fingerId = 0, position = at, phase = TouchPhase.Began });
		Host.Step();
	}

	// The finger down moved to TO in SECONDS (at least one frame).
	static void Move(Vector2 to, float seconds)
	{
		if (!FingerDown()) {
			return;
		}
		Vector2 from = Input.GetTouch(0).position;
		int frames = Math.Max(1, (int)Math.Round(seconds * 60f));
		Vector2 last = from;
		for (int i = 1; i <= frames; i++) {
			Vector2 position = Vector2.Lerp(from, to, (float)i / frames);
			TouchPhase phase = position == last ? TouchPhase.Stationary : TouchPhase.Moved;
			Input.SetTouches(new Touch { fingerId = 0, position = position, deltaPosition = position - last, phase = phase });
			last = position;
			Host.Step();
		}
	}

	static void Up()
	{
		if (!FingerDown()) {
			return;
		}
		Input.SetTouches(new Touch { fingerId = 0, position = Input.GetTouch(0).position, phase = TouchPhase.Ended });
		Host.Step();
	}

	static bool FingerDown()
	{
		if (Input.touchCount == 0) {
			Console.WriteLine("no finger down");
		}
		return Input.touchCount > 0;
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}
}
