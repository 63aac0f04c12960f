// Stand-in for the Unity engine (UnityEngine): Object, the base of every engine object (fake null, Destroy, Instantiate, Find).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		internal int id = ++nextId;
		internal bool destroyed;
		string objName = "";

		public virtual string name { get => objName; set => objName = value; }
		public int GetInstanceID() => id;

		// Unity's fake null: a destroyed object equals null and is false as a condition.
		static bool Dead(Object o) => (object)o == null || o.destroyed;
		public static implicit operator bool(Object o) => !Dead(o);
		public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object ob ? ReferenceEquals(this, ob) : o == null && destroyed;
		public override int GetHashCode() => id;
		public override string ToString() => name + " (" + GetType().FullName + ")";

		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t) { if ((object)obj != null) EngineLoop.destroyQueue.Add((obj, EngineLoop.now + t)); }
		public static void DestroyImmediate(Object obj) => EngineLoop.DestroyNow(obj);

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keep = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject g in EngineLoop.objects)
			{
				if (g.destroyed || !g.activeInHierarchy) continue;
				if (type.IsInstanceOfType(g)) return g;
				foreach (Component c in g.comps) if (type.IsInstanceOfType(c)) return c;
			}
			return null;
		}
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object[] FindObjectsOfType(Type type)
		{
			var all = new List<Object>();
			foreach (GameObject g in EngineLoop.objects)
			{
				if (g.destroyed || !g.activeInHierarchy) continue;
				if (type.IsInstanceOfType(g)) all.Add(g);
				foreach (Component c in g.comps) if (type.IsInstanceOfType(c)) all.Add(c);
			}
			return all.ToArray();
		}

		public static Object Instantiate(Object original) => Instantiate(original, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Instantiate(original, (Vector3?)position, rotation);
		public static T Instantiate<T>(T original) where T : Object => (T)Instantiate(original, null, null);

		static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null) { Object copy = original.MemberwiseCopy(); copy.id = ++nextId; copy.destroyed = false; return copy; }
			var map = new Dictionary<Object, Object>();
			var made = new List<GameObject>();
			GameObject root = CopyTree(src, null, map, made);
			foreach (Object o in map.Values) if (o is Component c && !(o is Transform)) RemapFields(c, map);
			root.name = src.name + "(Clone)";
			if (position != null) root.transform.position = position.Value;
			if (rotation != null) root.transform.rotation = rotation.Value;
			foreach (GameObject g in made)
				foreach (Component c in g.comps.ToArray()) if (c is MonoBehaviour m) { EngineLoop.behaviours.Add(m); m.Activate(); }
			return map[original];
		}

		internal Object MemberwiseCopy() => (Object)MemberwiseClone();

		static GameObject CopyTree(GameObject s, Transform parent, Dictionary<Object, Object> map, List<GameObject> made)
		{
			var n = new GameObject(s.name) { self = s.self, tag = s.tag, layer = s.layer, placeholder = s.placeholder };
			Transform st = s.transform, nt = n.transform;
			nt.lp = st.lp; nt.lr = st.lr; nt.ls = st.ls;
			if (parent != null) { nt.up = parent; parent.kids.Add(nt); }
			map[s] = n; map[st] = nt; made.Add(n);
			foreach (Component c in s.comps)
			{
				if (c is Transform) continue;
				// Every field, serialized or not, is copied here, whereas Unity runs the new
				// component's field initializers and copies only serialized fields into the clone.
				var k = (Component)c.MemberwiseCopy();
				k.id = ++nextId; k.destroyed = false; k.go = n; k.ResetCopy();
				n.comps.Add(k); map[c] = k;
			}
			foreach (Transform ch in st.kids) CopyTree(ch.gameObject, nt, map, made);
			return n;
		}

		// Fields of the copied components that point into the copied tree are pointed at the copies;
		// collections are copied; delegates follow their target into the copy or are dropped (as Unity does not keep them).
		static void RemapFields(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != null && t.Namespace != "UnityEngine"; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					if (v == null) continue;
					object nv = CopyValue(v, map);
					if (!ReferenceEquals(v, nv)) f.SetValue(c, nv);
				}
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			switch (v)
			{
				case Object o: return map.TryGetValue(o, out Object n) ? n : o;
				case Delegate d:
					Delegate r = null;
					foreach (Delegate x in d.GetInvocationList())
						if (x.Target == null) r = Delegate.Combine(r, x);
						else if (x.Target is Object to && map.TryGetValue(to, out Object tn)) r = Delegate.Combine(r, Delegate.CreateDelegate(d.GetType(), tn, x.Method));
					return r;
				case Array a when a.Rank > 1: return a.Clone();
				case Array a:
					var b = (Array)a.Clone();
					for (int i = 0; i < b.Length; i++) if (b.GetValue(i) is Object e && map.TryGetValue(e, out Object en)) b.SetValue(en, i);
					return b;
				case ICollection when v.GetType().Namespace?.StartsWith("System.Collections") == true:
					object copy;
					try { copy = Activator.CreateInstance(v.GetType(), v); } catch { return v; }
					if (copy is IList l)
						for (int i = 0; i < l.Count; i++) if (l[i] is Object e && map.TryGetValue(e, out Object en)) l[i] = en;
					return copy;
			}
			return v;
		}
	}
}
