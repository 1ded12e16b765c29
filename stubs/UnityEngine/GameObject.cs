// Stand-in for the Unity engine (UnityEngine GameObject, Component, Behaviour, MonoBehaviour, Transform): Unity 3 per-object `active`, components by type or class name, SendMessage, coroutines, the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool _active = true, dontDestroy, asset;
		Transform _transform;

		public GameObject() : this("New Game Object") {}

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			tag = "Untagged";
			_transform = new Transform();
			_transform.go = this;
			this.components.Add(_transform);
			Host.objects.Add(this);
			foreach(Type t in components) AddComponent(t);
		}

		/// <summary>
		/// Any string is accepted as a tag here; Unity rejects a tag that is not defined in its tag
		/// manager with an error.
		/// </summary>
		public string tag { get; set; }
		/// <summary>
		/// A plain string comparison, so an undefined tag just gives false, where Unity reports the
		/// tag as not defined.
		/// </summary>
		public bool CompareTag(string tag) { return this.tag == tag; }
		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return _transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		/// <summary>Unity 3: per object, not inherited by the children.</summary>
		public bool active { get { return _active; } set { Host.SetActive(this, value); } }

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach(Transform child in _transform.children.ToArray()) child.gameObject.SetActiveRecursively(state);
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach(Component c in components) if(type.IsInstanceOfType(c)) return c;
			return null;
		}

		/// <summary>By class name: the component's class or one of its base classes has that name.</summary>
		public Component GetComponent(string type)
		{
			foreach(Component c in components)
				for(Type t = c.GetType(); t != null; t = t.BaseType)
					if(t.Name == type) return c;
			return null;
		}

		/// <summary>This object's and its descendants' components of type T (active objects only unless includeInactive).</summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
		{
			List<T> found = new List<T>();
			Collect(this, found, includeInactive);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, List<T> found, bool includeInactive) where T : Component
		{
			if(includeInactive || go._active)
				foreach(Component c in go.components) if(c is T t) found.Add(t);
			foreach(Transform child in go._transform.children) Collect(child.gameObject, found, includeInactive);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach(RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if(GetComponent(r.type) == null) AddComponent(r.type);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			Host.Added(c);
			return c;
		}

		/// <summary>An active object with that name.</summary>
		public static GameObject Find(string name)
		{
			// The whole name is compared, so "a/b" is not walked as a path the way Unity's
			// GameObject.Find walks it.
			foreach(GameObject go in Host.objects) if(go._active && go.name == name) return go;
			return null;
		}

		public void SendMessage(string methodName) { Host.Send(this, methodName, null, true); }
		public void SendMessage(string methodName, object value) { Host.Send(this, methodName, value, true); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Host.Send(this, methodName, value, options == SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string methodName, object value) { SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver); }

		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			for(Transform t = _transform; t != null; t = t.parent) received |= Host.Send(t.gameObject, methodName, value, false);
			if(!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public Renderer renderer { get { return go.renderer; } }
		public Collider collider { get { return go.collider; } }
		public AudioSource audio { get { return go.audio; } }
		public GUIText guiText { get { return go.guiText; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public bool CompareTag(string tag) { return go.CompareTag(tag); }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component { return go.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
		public void SendMessageUpwards(string methodName) { go.SendMessageUpwards(methodName); }
		public void SendMessageUpwards(string methodName, object value) { go.SendMessageUpwards(methodName, value); }
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { go.SendMessageUpwards(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		internal bool _enabled = true;
		public bool enabled { get { return _enabled; } set { _enabled = value; if(this is MonoBehaviour mb) Host.Refresh(mb); } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, live;

		/// <summary>Runs the routine at once up to its first yield; it then resumes as its yields ask.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return Host.StartCoroutine(this, routine); }

		public Coroutine StartCoroutine(string methodName)
		{
			System.Reflection.MethodInfo m = Host.FindMethod(GetType(), methodName, null);
			if(m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return StartCoroutine(m.Invoke(this, null) as IEnumerator);
		}

		public void StopAllCoroutines() { Host.StopCoroutines(c => c.owner == this); }
	}

	public sealed class Transform : Component, IEnumerable
	{
		internal Vector3 lp, ls = Vector3.one;
		internal Quaternion lr = Quaternion.identity;
		internal Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();

		internal Transform() {}

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public int childCount { get { return children.Count; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 position
		{
			get { return _parent == null ? lp : _parent.TransformPoint(lp); }
			set { lp = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return _parent == null ? lr : _parent.rotation * lr; }
			set { lr = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return _parent == null ? ls : Vector3.Scale(_parent.lossyScale, ls); } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 w = lp + lr * Vector3.Scale(ls, p);
			return _parent == null ? w : _parent.TransformPoint(w);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if(_parent != null) p = _parent.InverseTransformPoint(p);
			p = Quaternion.Inverse(lr) * (p - lp);
			return new Vector3(p.x / ls.x, p.y / ls.y, p.z / ls.z);
		}

		/// <summary>Setting it keeps the world position, rotation and (as far as it goes) scale.</summary>
		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				if(_parent != null) _parent.children.Remove(this);
				_parent = value;
				if(value != null) value.children.Add(this);
				position = p;
				rotation = r;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				ls = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
			}
		}

		/// <summary>A child by name (inactive ones too); "a/b" walks down.</summary>
		public Transform Find(string name)
		{
			Transform t = this;
			foreach(string part in name.Split('/'))
			{
				Transform next = null;
				foreach(Transform c in t.children) if(c.name == part) { next = c; break; }
				if(next == null) return null;
				t = next;
			}
			return t;
		}

		/// <summary>Turns by eulers degrees in local space.</summary>
		public void Rotate(Vector3 eulerAngles) { lr = lr * Quaternion.Euler(eulerAngles); }

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
