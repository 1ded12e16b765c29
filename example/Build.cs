// Helpers the scene builders share (Scenes, MenuScene, GameScene, OtherTitlesScene).
// Conventions:
// - While a scene builds, Awake/OnEnable wait until its builder returns (the stand-in's Host), so fields
//   can be set after AddComponent.
// - Obj() under an inactive parent starts inactive, so hidden panels are built without waking up
//   (Unity 3's `active` is per object: a hidden panel is shown with SetActiveRecursively(true)).
// - Prefabs: build the template like any object (active, children via Obj(..., root.transform)), then
//   Prefab(root[, resource]) registers it with Host.RegisterPrefab: the hierarchy becomes an asset (out of
//   the scene: no lifecycle, not found, not shown, kept over loads) and Resources.Load(resource ?? name)
//   returns it. Object.Instantiate copies are scene objects, active as the template was.
using System.Reflection;
using UnityEngine;

static class Build
{
	// A new active GameObject with that name at that world position, optionally parented (keeps world pos) and tagged.
	public static GameObject Obj(string name, Vector3 position, Transform parent = null, string tag = null)
	{
		GameObject go = new GameObject(name);
		if(parent != null && !parent.gameObject.active) go.active = false;
		go.transform.position = position;
		if(parent != null) go.transform.parent = parent;
		if(tag != null) go.tag = tag;
		return go;
	}

	// Makes root and its children a prefab (see above); call it once the hierarchy is complete.
	public static GameObject Prefab(GameObject root, string resource = null)
	{
		Host.RegisterPrefab(resource ?? root.name, root);
		return root;
	}

	// Adds a BoxCollider of that size (centre zero) to go.
	public static BoxCollider Box(GameObject go, Vector3 size, bool trigger = false)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	// "Main Camera" tagged MainCamera, orthographic size 5, at (x, y, -10).
	public static Camera Camera(float x = 0, float y = 0)
	{
		Camera cam = Obj("Main Camera", new Vector3(x, y, -10), null, "MainCamera").AddComponent<Camera>();
		cam.orthographic = true;
		cam.orthographicSize = 5;
		return cam;
	}

	// " SpriteManager" object with a LinkedSpriteManager (the sprite manager stand-in).
	public static GameObject SpriteManager()
	{
		GameObject go = Obj(" SpriteManager", Vector3.zero);
		go.AddComponent<LinkedSpriteManager>();
		return go;
	}

	// A child "name" with a TextMesh holding that text.
	public static TextMesh Text(string name, Vector3 position, string text, Transform parent = null)
	{
		TextMesh mesh = Obj(name, position, parent).AddComponent<TextMesh>();
		mesh.text = text;
		return mesh;
	}

	// A blank texture with that name (GUI.DrawTexture records the name).
	public static Texture2D Texture(string name)
	{
		Texture2D texture = new Texture2D(4, 4, TextureFormat.RGBA32, false);
		texture.name = name;
		return texture;
	}

	// Sets a field, also a private [SerializeField] one, as Unity's scene data would.
	public static void Set(object target, string field, object value)
	{
		for(System.Type t = target.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if(f != null) { f.SetValue(f.IsStatic ? null : target, value); return; }
		}
		throw new System.MissingFieldException(target.GetType().Name, field);
	}

	// An AudioSource with a silent clip of that name and length.
	public static AudioSource Sound(GameObject go, string clip, float seconds = 0.5f)
	{
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = AudioClip.Create(clip, (int)(44100 * seconds), 1, 44100, false, false);
		return source;
	}

	// The achievements list (OnGUI); it hides the sprites while open.
	public static AchievementsMenu AchievementsList(GameObject spriteManager)
	{
		GameObject listObject = Obj("Achievements Menu", Vector3.zero);
		AchievementsMenu list = listObject.AddComponent<AchievementsMenu>();
		list._texture = Texture("white");
		list._caption = Texture("achievements caption");
		list._trophy = Texture("trophy");
		list._new = Texture("new");
		list._listingBg = Texture("listing");
		list._scroller = Texture("scroller");
		list._closeButton = Texture("close");
		list._gameCenter = Texture("game center");
		list._bigFont = list._mediumFont = list._smallFont = new Font();
		list._bgColor = new Color(0, 0, 0, 0.8f);
		list._yellow = Color.yellow;
		list._headerColors = new Color[] { Color.white, new Color(0.1f, 0.3f, 0.6f), Color.white };
		list._takenColor = new Color(0.2f, 0.6f, 1);
		list._notTakenColor = Color.grey;
		list._notTakenTrophyColor = new Color(0, 0, 0, 0.5f);
		list._closeAudio = Sound(listObject, "close");
		list._spriteManager = spriteManager;
		return list;
	}
}
