// Stand-in for the Unity engine (UnityEngine rendering, GUI and audio): nothing is drawn or heard; renderers, materials, textures, text meshes, the immediate GUI (recorded into Host.GuiLabels) and audio sources keep the state the scripts set and read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7 }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class Renderer : Component
	{
		bool _on = true, instanced;
		Material[] mats = { new Material() };

		public bool enabled { get { return _on; } set { _on = value; } }
		public Material sharedMaterial { get { return mats.Length > 0 ? mats[0] : null; } set { if(mats.Length == 0) mats = new Material[1]; mats[0] = value; } }
		public Material[] sharedMaterials { get { return (Material[])mats.Clone(); } set { mats = (Material[])value.Clone(); } }

		/// <summary>This renderer's own copy of its first material (made on first use), as in Unity.</summary>
		public Material material
		{
			get
			{
				if(!instanced && sharedMaterial != null) mats[0] = new Material(mats[0]) { name = mats[0].name + " (Instance)" };
				instanced = true;
				return sharedMaterial;
			}
			set { sharedMaterial = value; instanced = true; }
		}
	}

	public class MeshRenderer : Renderer {}

	public class Material : Object
	{
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public Color color = Color.white;

		internal Material() { name = "Default-Diffuse"; }

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			foreach(KeyValuePair<string, Texture> kv in source.textures) textures[kv.Key] = kv.Value;
		}

		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
		public Texture GetTexture(string propertyName) { return textures.TryGetValue(propertyName, out Texture t) ? t : null; }
	}

	public class Texture : Object
	{
		internal int w, h;
		internal Texture() {}
		public int width { get { return w; } }
		public int height { get { return h; } }
	}

	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height) { w = width; h = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) {}

		/// <summary>Takes the size from PNG or JPEG bytes; false (texture unchanged) on anything else.</summary>
		public bool LoadImage(byte[] data)
		{
			if(data == null) return false;
			if(data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				w = Big(data, 16, 4);
				h = Big(data, 20, 4);
				return true;
			}
			if(data.Length < 4 || data[0] != 0xFF || data[1] != 0xD8) return false;
			for(int i = 2; i + 9 < data.Length;)
			{
				if(data[i] != 0xFF) return false;
				int marker = data[i + 1];
				if(marker == 0xFF) { i++; continue; }
				if(marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
				{
					h = Big(data, i + 5, 2);
					w = Big(data, i + 7, 2);
					return true;
				}
				i += 2 + Big(data, i + 2, 2);
			}
			return false;
		}

		static int Big(byte[] d, int at, int n)
		{
			int v = 0;
			for(int i = 0; i < n; i++) v = (v << 8) | d[at + i];
			return v;
		}
	}

	[RequireComponent(typeof(MeshRenderer))]
	public class TextMesh : Component
	{
		string _text = string.Empty;
		public string text { get { return _text; } set { _text = value; } }
	}

	public class GUIElement : Behaviour {}

	public sealed class GUIText : GUIElement
	{
		string _text = string.Empty;
		public string text { get { return _text; } set { _text = value; } }
	}

	public sealed class GUITexture : GUIElement
	{
		Texture _texture;
		public Texture texture { get { return _texture; } set { _texture = value; } }
	}

	public sealed class Font : Object
	{
		public Font() {}
		public Font(string name) { this.name = name; }
	}

	public sealed class GUIStyleState
	{
		public Color textColor = Color.black;
	}

	public sealed class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public Font font;
		public int fontSize;
		public bool wordWrap;
		public TextAnchor alignment;
		/// <summary>1.15 times the font size (16 pixels when none is set).</summary>
		public float lineHeight { get { return (float)Math.Round((fontSize > 0 ? fontSize : 16) * 1.15f); } }
	}

	/// <summary>Draws nothing; what each OnGUI pass shows (label texts, text field texts, texture names) becomes Host.GuiLabels.</summary>
	public static class GUI
	{
		public static Color color = Color.white;
		public static int depth;
		public static Matrix4x4 matrix = Matrix4x4.identity;

		internal static void Reset() { color = Color.white; depth = 0; matrix = Matrix4x4.identity; }
		static void Record(string s) { if(Host.guiPass != null) Host.guiPass.Add(s); }

		public static void Label(Rect position, string text) { Record(text); }
		public static void Label(Rect position, string text, GUIStyle style) { Record(text); }
		public static void DrawTexture(Rect position, Texture image) { if(image != null) Record(image.name); }
		public static string TextField(Rect position, string text) { return TextField(position, text, null); }

		/// <summary>The text plus what was typed this frame ('\b' deletes a character, line breaks are dropped).</summary>
		public static string TextField(Rect position, string text, GUIStyle style)
		{
			string r = text ?? string.Empty;
			if(Input.typedForGui != null)
			{
				foreach(char ch in Input.typedForGui)
					if(ch == '\b') { if(r.Length > 0) r = r.Substring(0, r.Length - 1); }
					else if(ch != '\n' && ch != '\r') r += ch;
				Input.typedForGui = null;
			}
			Record(r);
			return r;
		}
	}

	public sealed class AudioClip : Object
	{
		public float length { get; private set; }
		AudioClip() {}

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	/// <summary>Plays for the clip's length (divided by the pitch) in unscaled time, or until Stop; forever when looping.</summary>
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute, loop;
		public float pitch = 1, volume = 1;
		bool playing;
		double startedAt;

		public void Play()
		{
			if(!_enabled || !gameObject.active) { Debug.LogWarning("Can not play a disabled audio source"); return; }
			playing = clip != null;
			startedAt = Time.real;
		}

		public void Stop() { playing = false; }
		public bool isPlaying { get { return playing && clip != null && (loop || Time.real < startedAt + clip.length / Math.Max(Math.Abs(pitch), 1e-3f)); } }
	}
}
