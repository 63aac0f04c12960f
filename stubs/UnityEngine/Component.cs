// Stand-in for the Unity engine (UnityEngine): Component, Behaviour, Transform (the object tree), Collider, BoxCollider and Camera.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's component model: each Component reaches its object through go, a Transform
	/// keeps a parent link and a child list and composes position, rotation and scale up that
	/// chain, and Camera maps screen pixels to world units as an orthographic camera would.
	/// </summary>
	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public override string name { get => go.name; set => go.name = value; }
		public string tag { get => go.tag; set => go.tag = value; }
		public bool CompareTag(string t) => go.tag == t;
		internal virtual void ResetCopy() { }

		public Component GetComponent(Type type) => go.GetComponent(type);
		public T GetComponent<T>() => go.GetComponent<T>();
		public Component GetComponent(string type) => go.GetComponent(type);
		public T[] GetComponents<T>() => go.GetComponents<T>();
		public Component[] GetComponents(Type type) => go.GetComponents(type);
		public Component GetComponentInChildren(Type type) => go.GetComponentInChildren(type);
		public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
		public T GetComponentInChildren<T>(bool includeInactive) => go.GetComponentInChildren<T>(includeInactive);
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => go.GetComponentsInChildren(type, includeInactive);
		public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);

		public void SendMessage(string methodName) => go.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);
		public void SendMessage(string methodName, SendMessageOptions options) => go.SendMessage(methodName, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => go.SendMessage(methodName, value, options);
		public void BroadcastMessage(string methodName) => go.BroadcastMessage(methodName);
		public void BroadcastMessage(string methodName, object value) => go.BroadcastMessage(methodName, value);
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options) => go.BroadcastMessage(methodName, value, options);
	}

	public class Behaviour : Component
	{
		bool on = true;
		public bool enabled { get => on; set { if (on != value) { on = value; EnabledChanged(); } } }
		public bool isActiveAndEnabled => on && go != null && go.Live;
		internal virtual void EnabledChanged() { }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform up;
		internal readonly List<Transform> kids = new List<Transform>();
		internal Vector3 lp, ls = Vector3.one;
		internal Quaternion lr = Quaternion.identity;

		internal Transform() { }

		public Vector3 localPosition { get => lp; set => lp = value; }
		public Vector3 localScale { get => ls; set => ls = value; }
		public Quaternion localRotation { get => lr; set => lr = value.x == 0 && value.y == 0 && value.z == 0 && value.w == 0 ? Quaternion.identity : value; }
		public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }
		public Quaternion rotation
		{
			get => up == null ? lr : up.rotation * lr;
			set => localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 lossyScale => up == null ? ls : Vector3.Scale(up.lossyScale, ls);
		public Vector3 position
		{
			get => up == null ? lp : up.TransformPoint(lp);
			set => lp = up == null ? value : up.InverseTransformPoint(value);
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = lr * Vector3.Scale(ls, p) + lp;
			return up == null ? v : up.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (up != null) p = up.InverseTransformPoint(p);
			return Div(Quaternion.Inverse(lr) * (p - lp), ls);
		}
		static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(b.x == 0 ? a.x : a.x / b.x, b.y == 0 ? a.y : a.y / b.y, b.z == 0 ? a.z : a.z / b.z);

		public Transform parent { get => up; set => SetParent(value, true); }
		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == up) return;
			for (Transform t = p; t != null; t = t.up) if (t == this) return;
			bool was = go.activeInHierarchy;
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			up?.kids.Remove(this);
			up = p;
			p?.kids.Add(this);
			if (worldPositionStays) { rotation = wr; position = wp; ls = p == null ? ws : Div(ws, p.lossyScale); }
			if (was != go.activeInHierarchy) go.ActiveChanged(!was);
		}

		public Transform root { get { Transform t = this; while (t.up != null) t = t.up; return t; } }
		public int childCount => kids.Count;
		public Transform GetChild(int index) => kids[index];
		public IEnumerator GetEnumerator() => kids.ToArray().GetEnumerator();
		public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.up) if (t == p) return true; return false; }
		public void DetachChildren() { foreach (Transform t in kids.ToArray()) t.SetParent(null, true); }
		public int GetSiblingIndex() => up == null ? 0 : up.kids.IndexOf(this);
		public void SetAsLastSibling() { if (up != null) { up.kids.Remove(this); up.kids.Add(this); } }

		// Find("a/b") below this transform; a name may itself hold '/' (windows are named by their prefab path).
		public Transform Find(string name)
		{
			foreach (Transform k in kids) { Transform t = Match(k, name, false); if (t != null) return t; }
			// A placeholder takes on a child it is asked for and lacks: the real prefab would have held it.
			if (!go.placeholder || name.Contains("/")) return null;
			return go.Child(name).transform;
		}
		public Transform FindChild(string name) => Find(name);

		internal static Transform Match(Transform t, string path, bool activeOnly)
		{
			if (activeOnly && !t.go.self) return null;
			string n = t.go.name;
			if (n == path) return t;
			if (!path.StartsWith(n + "/")) return null;
			string rest = path.Substring(n.Length + 1);
			foreach (Transform k in t.kids) { Transform r = Match(k, rest, activeOnly); if (r != null) return r; }
			return null;
		}
	}

	public class Collider : Behaviour
	{
		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		/// <summary>
		/// Rotation is left out: Unity's bounds enclose the rotated box in world space, but this
		/// stub only scales size by lossyScale around the transformed centre.
		/// </summary>
		public override Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale));
	}

	// No rendering: the camera maps screen pixels to world units as an orthographic camera at its position would.
	public class Camera : Behaviour
	{
		public float orthographicSize = 1f;
		public bool orthographic = true;
		public float depth;
		public int cullingMask = -1;
		public Rect rect = new Rect(0, 0, 1, 1);

		/// <summary>
		/// Unity gives only an enabled camera tagged MainCamera, else null; this stub falls back to
		/// the first enabled camera of any tag.
		/// </summary>
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (GameObject g in EngineLoop.objects)
					if (g.Live && g.Has(typeof(Camera)) is Camera c && c.enabled) { if (g.tag == "MainCamera") return c; first ??= c; }
				return first;
			}
		}

		float Unit => orthographicSize * 2f / Screen.height;
		/// <summary>
		/// Unlike Unity, this stub ignores the camera's rotation, rect and orthographic flag,
		/// treating every camera as an unrotated orthographic one over the whole screen.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * Unit, c.y + (p.y - Screen.height / 2f) * Unit, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / Unit + Screen.width / 2f, (p.y - c.y) / Unit + Screen.height / 2f, p.z - c.z);
		}
		public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward);
	}
}
