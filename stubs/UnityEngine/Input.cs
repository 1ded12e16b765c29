// Stand-in for the Unity engine (UnityEngine Input, Touch, KeyCode, Screen, Time): input fed by the Host a frame at a time, a 960x640 landscape screen, frame time from Host.FrameTime.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's Input, Touch, Screen and Time classes: Input.Next turns queued mouse and
	/// keyboard events into one frame's input state, and Time.Advance adds up the frame times.
	/// </summary>
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		KeypadEnter = 271, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Menu = 319, Mouse0 = 323, Mouse1, Mouse2
	}

	public struct Touch
	{
		public int fingerId { get; internal set; }
		public Vector2 position { get; internal set; }
		public Vector2 deltaPosition { get; internal set; }
		public float deltaTime { get; internal set; }
		public int tapCount { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	/// <summary>
	/// The Host's input calls queue up; each frame takes at most one mouse event (press, move, release)
	/// and one keyboard event (key down, key up, typed text), in the order given.
	/// The mouse is also touch 0: Began on the press, Moved/Stationary while held, Ended on the release.
	/// </summary>
	public static class Input
	{
		internal struct Event
		{
			public int kind;
			public float x, y;
			public KeyCode key;
			public string text;
			public Event(int kind, float x, float y) { this.kind = kind; this.x = x; this.y = y; key = KeyCode.None; text = null; }
		}

		internal static readonly List<Event> queue = new List<Event>();
		static Vector3 mouse;
		static Vector2 delta;
		static bool held, down, up, moved;
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
		static string typed = string.Empty;
		internal static string typedForGui;

		internal static void Reset()
		{
			queue.Clear();
			mouse = Vector3.zero;
			delta = Vector2.zero;
			held = down = up = moved = false;
			keys.Clear(); keysDown.Clear();
			typed = string.Empty;
			typedForGui = null;
		}

		internal static void Next()
		{
			down = up = moved = false;
			delta = Vector2.zero;
			keysDown.Clear();
			typed = string.Empty;
			bool mouseTaken = false, keysTaken = false;
			while(queue.Count > 0)
			{
				Event e = queue[0];
				bool isMouse = e.kind <= 3;
				if(isMouse ? mouseTaken : keysTaken) break;
				queue.RemoveAt(0);
				if(isMouse)
				{
					mouseTaken = true;
					Vector3 p = new Vector3(e.x, e.y, 0);
					if(e.kind == 1) held = down = true;
					else if(held) { delta = p - mouse; moved = e.kind == 2; if(e.kind == 3) { held = false; up = true; } }
					mouse = p;
				}
				else
				{
					keysTaken = true;
					if(e.kind == 4) { if(keys.Add(e.key)) keysDown.Add(e.key); }
					else if(e.kind == 5) keys.Remove(e.key);
					else typed += e.text;
				}
			}
			typedForGui = typed.Length > 0 ? typed : null;
		}

		public static Vector3 mousePosition { get { return mouse; } }
		/// <summary>
		/// Only button 0 is tracked here; Unity also reports the right and middle buttons as 1 and
		/// 2.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool anyKeyDown { get { return keysDown.Count > 0 || down || typed.Length > 0; } }
		public static DeviceOrientation deviceOrientation { get { return Host.DeviceOrientation; } }
		/// <summary>
		/// The held or just-released mouse button counts as one touch here; Unity reports only real
		/// touches in touchCount.
		/// </summary>
		public static int touchCount { get { return held || up ? 1 : 0; } }
		public static Touch[] touches { get { return touchCount == 0 ? new Touch[0] : new Touch[] { GetTouch(0) }; } }

		public static Touch GetTouch(int index)
		{
			if(index >= touchCount) throw new ArgumentOutOfRangeException("index");
			return new Touch
			{
				position = mouse, deltaPosition = delta, deltaTime = Host.FrameTime, tapCount = 1,
				phase = down ? TouchPhase.Began : up ? TouchPhase.Ended : moved ? TouchPhase.Moved : TouchPhase.Stationary
			};
		}
	}

	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 960 by 640 here; Unity returns the actual size of the screen or window.
		/// </summary>
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		internal static void Reset() { sleepTimeout = SleepTimeout.SystemSetting; orientation = ScreenOrientation.LandscapeLeft; }
	}

	/// <summary>Frame time is Host.FrameTime; deltaTime is it times timeScale; "real" time is the sum of unscaled frames.</summary>
	public static class Time
	{
		internal static double t, level, real;
		static float dt, sdt, scale = 1;
		static int frames;

		public static float deltaTime { get { return dt; } }
		public static float smoothDeltaTime { get { return sdt; } }
		public static float time { get { return (float)t; } }
		public static float timeSinceLevelLoad { get { return (float)level; } }
		/// <summary>
		/// Here this is the sum of unscaled frame times; Unity reads the real clock.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)real; } }
		public static int frameCount { get { return frames; } }
		public static float timeScale { get { return scale; } set { scale = Math.Max(0, value); } }

		internal static void Advance(float frameTime)
		{
			dt = frameTime * scale;
			sdt = frames == 0 ? dt : sdt + (dt - sdt) * 0.5f;
			frames++;
			t += dt;
			level += dt;
			real += frameTime;
		}

		internal static void Reset() { t = level = real = 0; dt = sdt = 0; scale = 1; frames = 0; }
	}
}
