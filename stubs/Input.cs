// Stand-in for the Unity engine, to run the game's scripts here: input, as the host or a test gives it
// through Engine (keys held, axes, buttons, touches, mouse clicks).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Escape = 27,
		C = 99,
		O = 111,
		P = 112,
		X = 120,
		UpArrow = 273
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		// Test surface: a touch at a screen point (from the bottom left) in a phase.
		public Touch (Vector2 position, TouchPhase phase)
		{
			this.position = position;
			this.phase = phase;
		}

		public Vector2 position { get; private set; }
		public TouchPhase phase { get; private set; }
	}

	public static class Input
	{
		internal static HashSet<KeyCode> held = new HashSet<KeyCode> (), before = new HashSet<KeyCode> ();
		internal static Dictionary<string, float> axes = new Dictionary<string, float> ();
		internal static Dictionary<string, bool> buttons = new Dictionary<string, bool> ();
		internal static Touch[] touches = new Touch[0];
		internal static Vector2? click, mouseDown;

		public static bool multiTouchEnabled { get; set; }

		public static bool GetKey (KeyCode key)
		{
			return held.Contains (key);
		}

		public static bool GetKeyDown (KeyCode key)
		{
			return held.Contains (key) && !before.Contains (key);
		}

		public static float GetAxis (string axisName)
		{
			float v;
			return axes.TryGetValue (axisName, out v) ? v : 0;
		}

		public static bool GetButton (string buttonName)
		{
			bool v;
			return buttons.TryGetValue (buttonName, out v) && v;
		}

		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch (int index)
		{
			return touches [index];
		}

		internal static void NewFrame ()
		{
			mouseDown = click;
			click = null;
		}

		internal static void EndFrame ()
		{
			before = new HashSet<KeyCode> (held);
			mouseDown = null;
		}

		internal static void Clear ()
		{
			held.Clear ();
			before.Clear ();
			axes.Clear ();
			buttons.Clear ();
			touches = new Touch[0];
			click = mouseDown = null;
			multiTouchEnabled = true;
		}
	}
}
