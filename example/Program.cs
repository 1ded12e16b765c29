// The start: plays the Unity player's part. Registers the scenes, starts at "authorization", runs frames
// with a fixed step, reads one command a line from stdin and prints the log as it comes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

static class Program
{
	const string Usage = "commands: tap X Y | press X Y | release X Y | swipe X1 Y1 X2 Y2 | key NAME (Backspace also deletes a typed character) | hold NAME SECONDS | type TEXT | wait SECONDS | focus lost|back | show | quit  (screen 960x640, origin bottom-left)";

	static void Main()
	{
		// Log lines are printed as soon as the host reports them, interleaved with the echoed
		// commands.
		Host.OnLog = line => Console.WriteLine(line);
		Scenes.RegisterAll();
		Host.Start("authorization");
		// One frame runs before the usage line, so the first scene's start-up output comes first.
		Host.Frame();
		Console.WriteLine(Usage);
		string line;
		// Reading stops at the end of input or once the game asks to quit.
		while(!Host.QuitRequested && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if(line.Length == 0) continue;
			// With piped input the command is echoed, so the transcript shows each command beside
			// its output.
			if(Console.IsInputRedirected) Console.WriteLine("> " + line);
			if(line == "quit") break;
			// A missing argument or an unparsable number is printed after "!" and the next line is
			// read.
			try { Run(line); }
			catch(Exception e) { Console.WriteLine("! " + e.Message); }
		}
	}

	static void Run(string line)
	{
		string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch(a[0])
		{
		// Down and up each get their own frame, so a tap takes two frames.
		case "tap": Host.MouseDown(F(a[1]), F(a[2])); Host.Frame(); Host.MouseUp(F(a[1]), F(a[2])); Host.Frame(); break;
		case "press": Host.MouseDown(F(a[1]), F(a[2])); Host.Frame(); break;
		case "release": Host.MouseUp(F(a[1]), F(a[2])); Host.Frame(); break;
		case "swipe":
			Host.MouseDown(F(a[1]), F(a[2]));
			Host.Frame();
			for(int i = 1; i <= 5; i++)
			{
				// For "swipe 100 100 600 100" the pointer moves to x 200, 300, 400, 500 and 600
				// over five frames before the release.
				Host.MouseMove(F(a[1]) + (F(a[3]) - F(a[1])) * i / 5, F(a[2]) + (F(a[4]) - F(a[2])) * i / 5);
				Host.Frame();
			}
			Host.MouseUp(F(a[3]), F(a[4]));
			Host.Frame();
			break;
		// This guarded case must stay above the plain "key" case, since the first matching case
		// wins.
		case "key" when Key(a[1]) == KeyCode.Backspace: Host.Type("\b"); Host.Frames(2); break; // what the keyboard types
		case "key": Host.KeyDown(Key(a[1])); Host.Frame(); Host.KeyUp(Key(a[1])); Host.Frame(); break;
		case "hold": Host.KeyDown(Key(a[1])); Wait(F(a[2])); Host.KeyUp(Key(a[1])); Host.Frame(); break;
		// The raw line is used, so inner spaces survive: "type  hi there" types "hi there".
		case "type": Host.Type(line.Substring(4).TrimStart()); Host.Frame(); break;
		case "wait": Wait(F(a[1])); break;
		// Any word but "lost" gives focus back.
		case "focus": Host.Focus(a[1] != "lost"); Host.Frame(); break;
		case "show": Show(); break;
		default: Console.WriteLine(Usage); break;
		}
	}

	// Frames for that long (as Host.Wait), stopping once the game quits.
	static void Wait(float seconds)
	{
		// The 1e-4 stops float error from adding a frame to an exact multiple. With a 0.02 s
		// frame, 0.5 s gives 25 frames; zero or negative seconds give none.
		for(int n = (int)Math.Ceiling(seconds / Host.FrameTime - 1e-4); n > 0 && !Host.QuitRequested; n--) Host.Frame();
	}

	/// <summary>
	/// The invariant culture makes "1.5" parse the same under any locale.
	/// </summary>
	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>
	/// Case-insensitive, so "space" finds KeyCode.Space.
	/// </summary>
	static KeyCode Key(string s) { return Enum.Parse<KeyCode>(s, true); }

	// Whether the screen is kept awake; active objects as a tree (roots in creation order) with position, z rotation, texts
	// and sprite state; then the GUI labels.
	static void Show()
	{
		Dictionary<GameObject, Sprite> sprites = new Dictionary<GameObject, Sprite>();
		foreach(SpriteManager manager in UnityEngine.Object.FindObjectsOfType(typeof(SpriteManager)))
			foreach(Sprite s in manager.sprites)
				if(s.client != null) sprites[s.client] = s;
		Console.WriteLine("scene \"" + Application.loadedLevelName + "\", " + Time.timeSinceLevelLoad.ToString("F1", CultureInfo.InvariantCulture) + " s in"
			+ (Screen.sleepTimeout == SleepTimeout.NeverSleep ? ", the screen never sleeps:" : ":"));
		foreach(GameObject go in Host.Objects)
			if(go.transform.parent == null) Show(go, "  ", sprites);
		Console.WriteLine(Host.GuiLabels.Count == 0 ? "GUI: none" : "GUI: \"" + string.Join("\" \"", Host.GuiLabels) + "\"");
	}

	static void Show(GameObject go, string indent, Dictionary<GameObject, Sprite> sprites)
	{
		if(go.active)
		{
			Vector3 p = go.transform.position;
			StringBuilder sb = new StringBuilder(indent + go.name);
			sb.Append(string.Format(CultureInfo.InvariantCulture, " ({0:F2}, {1:F2}, {2:F2})", p.x, p.y, p.z));
			float z = go.transform.rotation.eulerAngles.z;
			// Euler z runs from 0 to 360, so 350 prints as rot -10.0.
			if(Mathf.Abs(z) > 0.05f) sb.Append(string.Format(CultureInfo.InvariantCulture, " rot {0:F1}", z > 180 ? z - 360 : z));
			if(!string.IsNullOrEmpty(go.tag) && go.tag != "Untagged") sb.Append(" [" + go.tag + "]");
			TextMesh mesh = go.GetComponent<TextMesh>();
			if(mesh != null) sb.Append(" \"" + mesh.text + "\"");
			if(go.guiText != null) sb.Append(" \"" + go.guiText.text + "\"");
			if(go.renderer != null && !go.renderer.enabled) sb.Append(" (renderer off)");
			Sprite sprite;
			if(sprites.TryGetValue(go, out sprite)) sb.Append(sprite.hidden ? " sprite hidden" : " sprite" + (sprite.curAnim != null ? " anim " + sprite.curAnim.name : ""));
			// Newlines in texts are escaped, keeping each object on one line.
			Console.WriteLine(sb.ToString().Replace("\n", "\\n"));
		}
		// Children are visited even when their parent is inactive and was not printed.
		foreach(Transform child in go.transform) Show(child.gameObject, indent + "  ", sprites);
	}
}
