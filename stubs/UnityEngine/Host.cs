// Stand-in for the Unity engine (the player loop around the scripts): scenes, prefabs, the frame (Awake/OnEnable, Start, Update, coroutines, LateUpdate, triggers, OnGUI, end of frame, destroys, level load), SendMessage, Instantiate, input feed and log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	/// <summary>What Unity's player does around the scripts: scenes, prefabs, frames, input, log.</summary>
	public static class Host
	{
		/// <summary>
		/// Each frame advances game time by this fixed step, unlike Unity, where deltaTime follows
		/// the real time between frames; frames wait for real time only while a WWW download runs.
		/// </summary>
		public static float FrameTime = 1f / 30f;
		public static string DataPath = Environment.GetEnvironmentVariable("UNITY_DATA_PATH") ?? Path.Combine(Environment.CurrentDirectory, "data");
		public static bool InternetReachable = true;
		/// <summary>Input.deviceOrientation, so OrientScreen can be driven.</summary>
		public static DeviceOrientation DeviceOrientation = DeviceOrientation.LandscapeLeft;
		public static Action<string> OnLog;
		public static List<string> Log { get; } = new List<string>();
		public static bool QuitRequested { get; internal set; }
		public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }
		public static List<string> GuiLabels { get; private set; } = new List<string>();

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<string> sceneNames = new List<string>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> destroyQueue = new List<Object>();
		internal static string pendingLoad;
		internal static readonly List<AsyncOperation> pendingOps = new List<AsyncOperation>();
		internal static readonly List<WWW> downloads = new List<WWW>();
		internal static List<string> guiPass;
		static HashSet<long> touching = new HashSet<long>();
		static bool building, inFrame;
		static int frame, created;
		static readonly Stopwatch clock = Stopwatch.StartNew();
		static double lastFrameReal;

		public static void Reset()
		{
			// The old world is gone: statics that still point into it read it as destroyed, as after a load.
			foreach(GameObject go in objects) { go.destroyed = true; foreach(Component c in go.components) c.destroyed = true; }
			objects.Clear(); sceneNames.Clear(); scenes.Clear(); prefabs.Clear(); coroutines.Clear(); destroyQueue.Clear();
			pendingLoad = null; pendingOps.Clear(); downloads.Clear(); touching.Clear(); Log.Clear(); GuiLabels = new List<string>();
			QuitRequested = building = inFrame = false;
			frame = 0;
			Time.Reset(); Input.Reset(); Screen.Reset(); GUI.Reset(); PlayerPrefs.cache = null;
			Application.loadedLevel = 0; Application.loadedLevelName = string.Empty;
			Random.seed = 0;
		}

		public static void RegisterScene(string name, Action build) { if(!scenes.ContainsKey(name)) sceneNames.Add(name); scenes[name] = build; }

		/// <summary>Resources.Load(name) returns it; its objects become assets: no lifecycle, not found, kept over loads.</summary>
		public static void RegisterPrefab(string name, Object prefab)
		{
			prefabs[name] = prefab;
			GameObject go = prefab as GameObject ?? (prefab as Component)?.gameObject;
			if(go != null) MakeAsset(go);
		}

		static void MakeAsset(GameObject go)
		{
			go.asset = true;
			objects.Remove(go);
			foreach(Transform c in go.transform.children) MakeAsset(c.gameObject);
		}

		public static void Start(string sceneName)
		{
			if(!scenes.ContainsKey(sceneName)) throw new ArgumentException("No scene registered as " + sceneName);
			Load(sceneName);
		}

		public static void Frames(int n) { for(int i = 0; i < n; i++) Frame(); }
		public static void Wait(float seconds) { Frames(Math.Max(0, (int)Math.Ceiling(seconds / FrameTime - 1e-4))); }

		public static void Frame()
		{
			// While a download runs, frames keep to real time so the scripts' time-outs mean real seconds.
			downloads.RemoveAll(w => w.isDone);
			double wait = lastFrameReal + FrameTime - clock.Elapsed.TotalSeconds;
			if(downloads.Count > 0 && wait > 0) Thread.Sleep((int)(wait * 1000));
			lastFrameReal = clock.Elapsed.TotalSeconds;
			inFrame = true;
			frame++;
			try
			{
				Time.Advance(FrameTime);
				Input.Next();
				AwakePending();
				for(int seen = -1; seen != created;)
				{
					seen = created;
					foreach(MonoBehaviour b in Behaviours())
						if(b.live && !b.started) { b.started = true; Call(b, "Start"); }
				}
				Phase("Update");
				RunCoroutines(false);
				Phase("LateUpdate");
				// Triggers are checked after LateUpdate here, while Unity sends them from its
				// physics step, before Update.
				CheckTriggers();
				guiPass = new List<string>();
				// OnGUI runs once per frame, with GUI state reset before each script, unlike
				// Unity, which calls it several times per frame for events such as layout and
				// repaint.
				Phase("OnGUI");
				GuiLabels = guiPass;
				guiPass = null;
				RunCoroutines(true);
				FlushDestroys();
				if(pendingLoad != null) Load(pendingLoad);
			}
			finally { inFrame = false; }
		}

		public static void MouseDown(float x, float y) { Input.queue.Add(new Input.Event(1, x, y)); }
		public static void MouseMove(float x, float y) { Input.queue.Add(new Input.Event(2, x, y)); }
		public static void MouseUp(float x, float y) { Input.queue.Add(new Input.Event(3, x, y)); }
		public static void KeyDown(KeyCode key) { Input.queue.Add(new Input.Event(4, 0, 0) { key = key }); }
		public static void KeyUp(KeyCode key) { Input.queue.Add(new Input.Event(5, 0, 0) { key = key }); }
		public static void Type(string text) { Input.queue.Add(new Input.Event(6, 0, 0) { text = text }); }

		public static void Focus(bool focused)
		{
			foreach(MonoBehaviour b in Behaviours()) if(b.awoken && b.go._active) Call(b, "OnApplicationFocus", focused);
			foreach(MonoBehaviour b in Behaviours()) if(b.awoken && b.go._active) Call(b, "OnApplicationPause", !focused);
		}

		internal static void Write(string line)
		{
			Log.Add(line);
			OnLog?.Invoke(line);
		}

		static void LogException(Exception e)
		{
			string at = e.StackTrace == null ? "" : " " + e.StackTrace.Split('\n')[0].Trim();
			Write("Error: " + e.GetType().Name + ": " + e.Message + at);
		}

		// ---- lifecycle ----

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach(GameObject go in objects.ToArray())
				foreach(Component c in go.components.ToArray())
					if(c is MonoBehaviour b) list.Add(b);
			return list;
		}

		static void Phase(string method)
		{
			foreach(MonoBehaviour b in Behaviours())
				if(b.live && b.started && !b.destroyed)
				{
					if(guiPass != null) GUI.Reset();
					Call(b, method);
				}
		}

		static void AwakePending()
		{
			foreach(GameObject go in objects.ToArray())
				foreach(Component c in go.components.ToArray())
					if(c is MonoBehaviour b && !b.awoken && !b.destroyed && go._active) Awake(b);
		}

		static void Awake(MonoBehaviour b)
		{
			b.awoken = true;
			Call(b, "Awake");
			Refresh(b);
		}

		internal static void Added(Component c)
		{
			created++;
			if(c is MonoBehaviour b && inFrame && !building && c.go._active && !c.go.asset) Awake(b);
		}

		/// <summary>OnEnable/OnDisable when "awake, enabled and on an active object" changes.</summary>
		internal static void Refresh(MonoBehaviour b)
		{
			bool now = b.awoken && b._enabled && b.go._active && !b.destroyed;
			if(now == b.live) return;
			b.live = now;
			Call(b, now ? "OnEnable" : "OnDisable");
		}

		internal static void SetActive(GameObject go, bool value)
		{
			if(go._active == value) return;
			go._active = value;
			if(!value) StopCoroutines(c => c.owner.go == go);
			foreach(Component c in go.components.ToArray())
				if(c is MonoBehaviour b)
				{
					if(!b.awoken) { if(value && inFrame && !building && !go.asset) Awake(b); }
					else Refresh(b);
				}
		}

		// ---- messages ----

		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

		/// <summary>The most derived declaration of that name with no parameter or one that takes value.</summary>
		internal static MethodInfo FindMethod(Type type, string name, object value)
		{
			if(!methods.TryGetValue((type, name), out MethodInfo[] ms))
			{
				ms = new MethodInfo[0];
				for(Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					ms = Array.FindAll(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
						m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1);
					if(ms.Length > 0) break;
				}
				methods[(type, name)] = ms;
			}
			foreach(MethodInfo m in ms)
			{
				ParameterInfo[] ps = m.GetParameters();
				if(ps.Length == 1 && value != null && ps[0].ParameterType.IsInstanceOfType(value)) return m;
			}
			foreach(MethodInfo m in ms) if(m.GetParameters().Length == 0) return m;
			foreach(MethodInfo m in ms) if(value == null && !m.GetParameters()[0].ParameterType.IsValueType) return m;
			return null;
		}

		/// <summary>Calls it (an IEnumerator result runs as a coroutine of b); script exceptions are logged, as Unity does.</summary>
		static bool Call(MonoBehaviour b, string name, object value = null)
		{
			MethodInfo m = FindMethod(b.GetType(), name, value);
			if(m == null) return false;
			try
			{
				object r = m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 1 ? new object[] { value } : null, null);
				if(r is IEnumerator e) StartCoroutine(b, e);
			}
			catch(Exception e) { LogException(e); }
			return true;
		}

		/// <summary>Every MonoBehaviour of an active object with a matching method gets it; returns whether one did.</summary>
		internal static bool Send(GameObject go, string name, object value, bool requireReceiver)
		{
			bool found = false;
			if(go._active && !go.destroyed)
				foreach(Component c in go.components.ToArray())
					if(c is MonoBehaviour b && !b.destroyed) found |= Call(b, name, value);
			if(!found && requireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
			return found;
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner };
			if(routine == null) { c.done = true; return c; }
			if(!owner.go._active || owner.destroyed)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				c.done = true;
				return c;
			}
			c.stack.Push(routine);
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			c.steppedFrame = frame;
			c.wait = null;
			while(!c.done)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch(Exception e) { LogException(e); c.stack.Clear(); Finish(c); return; }
				if(c.done) return;
				if(!more)
				{
					c.stack.Pop();
					if(c.stack.Count == 0) { Finish(c); return; }
					continue;
				}
				object y = top.Current;
				if(y is IEnumerator nested) { c.stack.Push(nested); continue; }
				if(y is Coroutine other && other.done) y = null;
				c.wait = y;
				if(y is WaitForSeconds ws) c.resumeAt = Time.t + ws.seconds;
				return;
			}
		}

		static void Finish(Coroutine c)
		{
			c.done = true;
			foreach(Coroutine w in coroutines.ToArray())
				if(!w.done && w.wait == c) Step(w);
		}

		internal static void StopCoroutines(Predicate<Coroutine> which)
		{
			foreach(Coroutine c in coroutines) if(!c.done && which(c)) { c.done = true; c.stack.Clear(); }
		}

		static bool Ready(Coroutine c, bool endOfFrame)
		{
			if(c.done) return false;
			if(c.wait is WaitForEndOfFrame) return endOfFrame;
			if(endOfFrame || c.steppedFrame == frame) return false;
			if(c.wait is WaitForSeconds) return Time.t + 1e-5 >= c.resumeAt;
			if(c.wait is Coroutine o) return o.done;
			if(c.wait is AsyncOperation a) return a.isDone;
			if(c.wait is WWW w) return w.isDone;
			return true;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach(Coroutine c in coroutines.ToArray())
				if(Ready(c, endOfFrame)) Step(c);
			coroutines.RemoveAll(c => c.done);
		}

		// ---- destroy, load ----

		internal static void QueueDestroy(Object o)
		{
			if(o == null) return;
			if(o is Transform) { Debug.LogError("Can't destroy Transform component of '" + o.name + "'."); return; }
			if(!destroyQueue.Contains(o)) destroyQueue.Add(o);
		}

		static void FlushDestroys()
		{
			while(destroyQueue.Count > 0)
			{
				Object o = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				DestroyNow(o);
			}
		}

		internal static void DestroyNow(Object o)
		{
			if(o == null) return;
			if(o is GameObject go)
			{
				foreach(Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach(Component c in go.components.ToArray()) DestroyComponent(c);
				Transform p = go.transform._parent;
				if(!ReferenceEquals(p, null)) p.children.Remove(go.transform);
				go.destroyed = true;
				objects.Remove(go);
			}
			else if(o is Component c) DestroyComponent(c);
			else o.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if(c is MonoBehaviour b)
			{
				StopCoroutines(k => k.owner == b);
				if(b.live) { b.live = false; Call(b, "OnDisable"); }
				if(b.awoken) Call(b, "OnDestroy");
			}
			c.destroyed = true;
			if(!(c is Transform)) c.go.components.Remove(c);
		}

		internal static bool HasScene(string name) { return scenes.ContainsKey(name); }

		static void Load(string name)
		{
			pendingLoad = null;
			Write("LoadLevel: " + name);
			foreach(GameObject go in objects.ToArray())
				if(!go.destroyed && ReferenceEquals(go.transform._parent, null) && !go.dontDestroy) DestroyNow(go);
			Time.level = 0;
			Application.loadedLevel = sceneNames.IndexOf(name);
			Application.loadedLevelName = name;
			building = true;
			try { scenes[name](); }
			catch(Exception e) { LogException(e); }
			finally { building = false; }
			AwakePending();
			FlushDestroys();
			// An async load completes in the same frame in which the level is built, unlike Unity,
			// where it may take several frames.
			foreach(AsyncOperation op in pendingOps) op.isDone = true;
			pendingOps.Clear();
		}

		// ---- Instantiate ----

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if(original == null) throw new ArgumentException("The thing you want to instantiate is null.");
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<GameObject> made = new List<GameObject>();
			GameObject copy = Clone(src, map, made);
			foreach(KeyValuePair<Object, Object> pair in map)
				if(pair.Key is Component sc && !(sc is Transform)) CopyFields(sc, (Component)pair.Value, map);
			copy.transform.lp = position ?? src.transform.position;
			copy.transform.lr = rotation ?? src.transform.rotation;
			copy.name = src.name + "(Clone)";
			foreach(GameObject go in made)
				foreach(Component c in go.components.ToArray())
					if(c is MonoBehaviour b && !b.awoken && !b.destroyed && go._active && !go.destroyed) Awake(b);
			return original is GameObject ? copy : map[original];
		}

		static GameObject Clone(GameObject src, Dictionary<Object, Object> map, List<GameObject> made)
		{
			GameObject go = new GameObject(src.name);
			made.Add(go);
			go.tag = src.tag;
			go._active = src._active;
			Transform t = go.transform, st = src.transform;
			t.lp = st.lp; t.lr = st.lr; t.ls = st.ls;
			map[src] = go;
			map[st] = t;
			foreach(Component sc in src.components)
			{
				if(sc is Transform) continue;
				Component c = (Component)Activator.CreateInstance(sc.GetType(), true);
				c.go = go;
				go.components.Add(c);
				created++;
				map[sc] = c;
			}
			foreach(Transform child in st.children)
			{
				Transform ct = Clone(child.gameObject, map, made).transform;
				ct._parent = t;
				t.children.Add(ct);
			}
			return go;
		}

		/// <summary>Unity's serialized fields: the scripts' public or [SerializeField] ones (not [NonSerialized]), all of the engine's own components.</summary>
		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			if(src is Behaviour sb) ((Behaviour)dst)._enabled = sb._enabled;
			bool engine = src.GetType().Assembly == typeof(Object).Assembly && !(src is MonoBehaviour);
			for(Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if(f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if(!engine && ((f.Attributes & FieldAttributes.NotSerialized) != 0 || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)))) continue;
					f.SetValue(dst, Remap(f.GetValue(src), map));
				}
		}

		/// <summary>References into the copied hierarchy point at the copies; arrays are copied.</summary>
		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if(v is Object o) return map.TryGetValue(o, out Object r) ? r : o;
			if(v is Array a)
			{
				Array n = (Array)a.Clone();
				if(typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
					for(int i = 0; i < n.Length; i++) n.SetValue(Remap(n.GetValue(i), map), i);
				return n;
			}
			return v;
		}

		// ---- triggers ----

		/// <summary>OnTriggerEnter on both sides when two colliders' world bounds begin to overlap and one is a trigger.</summary>
		static void CheckTriggers()
		{
			List<Collider> cols = new List<Collider>();
			foreach(GameObject go in objects)
				if(go._active) foreach(Component c in go.components) if(c is Collider col && col.enabled) cols.Add(col);
			HashSet<long> now = new HashSet<long>();
			for(int i = 0; i < cols.Count; i++)
				for(int j = i + 1; j < cols.Count; j++)
				{
					Collider a = cols[i], b = cols[j];
					// Overlap of world bounds alone starts a trigger, with no Rigidbody needed,
					// unlike Unity, which needs one on at least one side; only OnTriggerEnter is
					// sent, never OnTriggerStay or OnTriggerExit.
					if(a.go == b.go || !(a.isTrigger || b.isTrigger) || !a.bounds.Intersects(b.bounds)) continue;
					long key = ((long)Math.Min(a.id, b.id) << 32) | (uint)Math.Max(a.id, b.id);
					now.Add(key);
					if(touching.Contains(key)) continue;
					SendTrigger(a.go, b);
					SendTrigger(b.go, a);
				}
			touching = now;
		}

		static void SendTrigger(GameObject go, Collider other)
		{
			if(go.destroyed || !go._active) return;
			foreach(Component c in go.components.ToArray())
				if(c is MonoBehaviour b && !b.destroyed && b.awoken) Call(b, "OnTriggerEnter", other);
		}
	}
}
