// Stand-in for Unity's Input, Touch, TouchPhase and KeyCode (engine not available here): the start sets what the player does, frame by frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static Touch[] current = new Touch[0];
		static HashSet<string> keysDown = new HashSet<string>();
		static bool mouseDown, mouseUp, mouseHeld;

		public static Vector3 mousePosition { get; set; }
		public static Vector3 acceleration { get; set; }

		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		public static int touchCount { get { return current.Length; } }
		public static Touch GetTouch(int index) { return current[index]; }

		public static bool GetKey(string name) { return keysDown.Contains(name.ToLowerInvariant()); }
		public static bool GetKey(KeyCode key) { return GetKey(KeyName(key)); }
		public static bool GetKeyDown(string name) { return keysDown.Contains(name.ToLowerInvariant()); }
		public static bool GetKeyDown(KeyCode key) { return GetKeyDown(KeyName(key)); }

		public static bool GetMouseButton(int button) { return button == 0 && (mouseHeld || mouseDown); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

		// Unity's key names: KeyCode.Escape is "escape", "left" the left arrow, letters and digits as typed.
		static string KeyName(KeyCode key) { return key.ToString().ToLowerInvariant(); }

		// This frame's touches. As Unity does on a phone, the first touch also drives the mouse
		// (position, button 0 down on Began, held while Moved/Stationary, up on Ended/Canceled).
		public static void SetTouches(params Touch[] newTouches)
		{
			current = newTouches == null ? new Touch[0] : (Touch[])newTouches.Clone();
			if (current.Length == 0) return;
			Touch t = current[0];
			TouchPhase p = t.phase;
			SetMouse(t.position, p == TouchPhase.Began, p == TouchPhase.Ended || p == TouchPhase.Canceled, p != TouchPhase.Ended && p != TouchPhase.Canceled);
		}

		// A key pressed for this frame only (down and held this frame), by Unity key name or KeyCode name.
		public static void SetKeyDown(string keyName) { keysDown.Add(keyName.ToLowerInvariant()); }

		// Mouse state: down and up last this frame only; held stays until set again.
		public static void SetMouse(Vector3 position, bool down, bool up, bool held)
		{
			mousePosition = position;
			mouseDown = down;
			mouseUp = up;
			mouseHeld = held;
		}

		// Called by the core at the end of every frame.
		// A finger not lifted stays down where it is, Stationary, in the next frame.
		internal static void EndFrame()
		{
			current = System.Array.FindAll(current, t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled);
			for (int i = 0; i < current.Length; i++)
			{
				current[i].phase = TouchPhase.Stationary;
				current[i].deltaPosition = Vector2.zero;
			}
			keysDown = new HashSet<string>();
			mouseDown = false;
			mouseUp = false;
		}

		// Back to nothing pressed (engine reset).
		internal static void Reset()
		{
			current = new Touch[0];
			keysDown.Clear();
			mouseDown = mouseUp = mouseHeld = false;
			mousePosition = Vector3.zero;
			acceleration = Vector3.zero;
		}
	}

	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public enum KeyCode
	{
		Escape = 27
	}
}
