// Stand-in for the Unity engine (UnityEngine Collider, BoxCollider, Physics, Camera): world-space boxes for raycasts and trigger checks, and the screen-to-world mapping of an orthographic (or perspective) camera.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		bool _on = true;
		public bool isTrigger;
		public bool enabled { get { return _on; } set { _on = value; } }
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero, size = Vector3.one;

		/// <summary>The world-space box around the collider's eight corners.</summary>
		public override Bounds bounds
		{
			get
			{
				Bounds b = new Bounds(transform.TransformPoint(center), Vector3.zero);
				for(int i = 0; i < 8; i++)
					b.Encapsulate(transform.TransformPoint(center + Vector3.Scale(size * 0.5f, new Vector3(i % 2 * 2 - 1, i / 2 % 2 * 2 - 1, i / 4 * 2 - 1))));
				return b;
			}
		}
	}

	public static class Physics
	{
		/// <summary>The nearest enabled collider of an active object that the ray enters within distance.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity)
		{
			hitInfo = new RaycastHit();
			bool hit = false;
			foreach(GameObject go in Host.objects)
			{
				if(!go._active) continue;
				foreach(Component c in go.components)
					if(c is Collider col && col.enabled && col.bounds.IntersectRay(ray, out float d) && d <= distance && (!hit || d < hitInfo.distance))
					{
						hit = true;
						hitInfo = new RaycastHit { collider = col, distance = d, point = ray.GetPoint(d) };
					}
			}
			return hit;
		}
	}

	public sealed class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5, fieldOfView = 60;
		public Color backgroundColor = new Color(0.192f, 0.302f, 0.475f, 0.02f);
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>The first enabled camera tagged MainCamera on an active object.</summary>
		public static Camera main
		{
			get
			{
				foreach(GameObject go in Host.objects)
					if(go._active && go.tag == "MainCamera")
						foreach(Component c in go.components) if(c is Camera cam && cam.enabled) return cam;
				return null;
			}
		}

		/// <summary>Screen pixels (origin bottom-left; z = distance in front of the camera) to world.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			float half = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * Math.PI / 360) * p.z;
			return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * half * aspect, c.y + (p.y / Screen.height * 2 - 1) * half, c.z + p.z);
		}

		/// <summary>Orthographic: from the point on the camera plane along the camera's forward; perspective: from the camera through the point.</summary>
		public Ray ScreenPointToRay(Vector3 p)
		{
			if(orthographic) return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), transform.forward);
			return new Ray(transform.position, ScreenToWorldPoint(new Vector3(p.x, p.y, 1)) - transform.position);
		}
	}
}
