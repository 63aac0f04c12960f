// Stand-in for the Unity engine (UnityEngine): GameObject, its components, activation, messages and Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool self = true;      // activeSelf
		internal bool asset;            // a prefab placeholder from Resources: kept out of the scene
		internal bool placeholder;      // came from Resources.Load: takes on the components it is asked for
		internal bool keep;             // DontDestroyOnLoad
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			asset = Resources.building;
			placeholder = asset;
			transform = new Transform { go = this };
			comps.Add(transform);
			if (!asset) EngineLoop.objects.Add(this);
			foreach (Type t in components) AddComponent(t);
		}

		public GameObject gameObject => this;
		public bool activeSelf => self;
		public bool activeInHierarchy => self && (transform.up == null || transform.up.gameObject.activeInHierarchy);
		public bool active { get => activeInHierarchy; set => SetActive(value); }
		internal bool Live => !asset && !destroyed && activeInHierarchy;
		public bool CompareTag(string t) => tag == t;

		public void SetActive(bool value)
		{
			if (self == value) return;
			bool was = activeInHierarchy;
			self = value;
			if (was != activeInHierarchy) ActiveChanged(!was);
		}

		internal void ActiveChanged(bool on)
		{
			if (asset || destroyed) return;
			foreach (Component c in comps.ToArray()) if (c is MonoBehaviour m) { if (on) m.Activate(); else m.Deactivate(); }
			foreach (Transform t in transform.kids.ToArray()) if (t.gameObject.self) t.gameObject.ActiveChanged(on);
		}

		// --- components
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type) => AddCore(type, -1);

		internal Component AddCore(Type type, int fillDepth)
		{
			if (type == typeof(Transform)) return transform;
			if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract) { Debug.LogError("AddComponent: " + type + " is not a concrete component"); return null; }
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type need in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
					if (need != null && !need.IsAbstract && Has(need) == null) AddCore(need, fillDepth);
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			comps.Add(c);
			if (fillDepth >= 0) Resources.Fill(c, fillDepth);
			if (c is MonoBehaviour m && !asset) { EngineLoop.behaviours.Add(m); m.Activate(); }
			return c;
		}

		internal Component Has(Type type)
		{
			foreach (Component c in comps) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		// A placeholder takes on a component it is asked for and lacks: the real prefab would have held it (awake
		// since the window was made, even where its object is hidden now).
		internal Component Has(Type type, bool add) =>
			Has(type) ?? (add && placeholder && !destroyed && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract ? Woken(AddCore(type, 0)) : null);
		static Component Woken(Component c)
		{
			if (c is MonoBehaviour m && !m.awoken) { m.awoken = true; EngineLoop.Hook(m, EngineLoop.Awake); }
			// The window's field of that game class held a blank stand-in next to it: the prefab's window held this one.
			Transform up = c.transform.parent;
			if (up != null && c.GetType().Assembly != typeof(GameObject).Assembly)
				foreach (Component w in up.gameObject.comps)
					foreach (System.Reflection.FieldInfo f in w.GetType().GetFields())
						if (f.FieldType == c.GetType() && f.GetValue(w) is Component old && old.gameObject.placeholder && old.transform.parent == up) f.SetValue(w, c);
			return c;
		}

		public Component GetComponent(Type type) => Has(type, true);
		public T GetComponent<T>() => Has(typeof(T), true) is T t ? t : default;
		public Component GetComponent(string type) => comps.Find(c => c.GetType().Name == type || c.GetType().FullName == type);
		public T[] GetComponents<T>() => comps.FindAll(c => c is T).ConvertAll(c => (T)(object)c).ToArray();
		public Component[] GetComponents(Type type) => comps.FindAll(type.IsInstanceOfType).ToArray();

		public Component GetComponentInChildren(Type type) => GetComponentInChildren(type, false);
		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			if (includeInactive || activeInHierarchy)
			{
				Component c = Has(type);
				if (c != null) return c;
				foreach (Transform t in transform.kids)
					if ((c = t.gameObject.GetComponentInChildren(type, includeInactive)) != null) return c;
			}
			return null;
		}
		public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
		public T GetComponentInChildren<T>(bool includeInactive) =>
			(GetComponentInChildren(typeof(T), includeInactive) ?? (placeholder ? GetComponentInChildren(typeof(T), true) ?? Part(typeof(T)) : null)) is T t ? t : default;
		// A placeholder asked for a widget in its tree: the prefab held it on a child (a row's label, its icon); a game class on itself.
		Component Part(Type type) =>
			type.Assembly != typeof(GameObject).Assembly || destroyed ? Has(type, true) : Child(type.Name).Has(type, true);

		// A blank placeholder child; a prefab placeholder's child stays out of the scene with it.
		internal GameObject Child(string name)
		{
			bool was = Resources.building;
			Resources.building = asset;
			try
			{
				var child = new GameObject(name) { placeholder = true };
				child.transform.SetParent(transform, false);
				return child;
			}
			finally { Resources.building = was; }
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			var all = new List<Component>();
			Collect(type, includeInactive, all);
			return all.ToArray();
		}
		void Collect(Type type, bool includeInactive, List<Component> all)
		{
			if (!includeInactive && !self) return;
			foreach (Component c in comps) if (type.IsInstanceOfType(c)) all.Add(c);
			foreach (Transform t in transform.kids) t.gameObject.Collect(type, includeInactive, all);
		}
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) =>
			Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)(object)c);

		// --- messages: a method of that name on every MonoBehaviour of the object, public or not
		public void SendMessage(string methodName) => Send(methodName, null, false, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value) => Send(methodName, value, true, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, SendMessageOptions options) => Send(methodName, null, false, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => Send(methodName, value, true, options);
		public void BroadcastMessage(string methodName) => BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
		public void BroadcastMessage(string methodName, object value) => BroadcastMessage(methodName, value, SendMessageOptions.RequireReceiver);
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
		{
			bool any = false;
			foreach (GameObject g in Tree()) any |= g.Send(methodName, value, value != null, SendMessageOptions.DontRequireReceiver);
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		internal bool Send(string methodName, object value, bool hasValue, SendMessageOptions options)
		{
			bool any = false;
			foreach (Component c in comps.ToArray())
				if (c is MonoBehaviour m && !m.destroyed && EngineLoop.CallByName(m, methodName, value, hasValue, out object r))
				{
					any = true;
					if (r is System.Collections.IEnumerator e) m.StartCoroutine(e);
				}
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
			return any;
		}

		internal List<GameObject> Tree(List<GameObject> all = null)
		{
			all ??= new List<GameObject>();
			all.Add(this);
			foreach (Transform t in transform.kids) t.gameObject.Tree(all);
			return all;
		}

		// --- Find: a hierarchy path "A/B" (from a root if it starts with '/'), or an object whose name is the whole string;
		// active objects only, as in Unity.
		public static GameObject Find(string name)
		{
			bool fromRoot = name.StartsWith("/");
			if (fromRoot) name = name.Substring(1);
			foreach (GameObject r in EngineLoop.RootList())
			{
				Transform t = fromRoot ? Transform.Match(r.transform, name, true) : Search(r.transform, name);
				if (t != null) return t.gameObject;
			}
			return null;
		}
		static Transform Search(Transform t, string name)
		{
			if (!t.gameObject.self) return null;
			Transform hit = Transform.Match(t, name, true);
			if (hit != null) return hit;
			foreach (Transform k in t.kids) if ((hit = Search(k, name)) != null) return hit;
			return null;
		}
	}
}
