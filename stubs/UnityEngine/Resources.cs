// Stand-in for the Unity engine (UnityEngine): Resources.Load (text assets from a folder, blank prefab placeholders) and TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public static class Resources
	{
		/// <summary>Folder of the text assets.</summary>
		public static string Root { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

		/// <summary>What a prefab sets that the names don't tell: "Class.field" (or "Owner/Class.field", where Owner is the class
		/// of an enclosing object or the name of the component's own object) to the name of the object it points to, "" where
		/// the prefab leaves it empty, or a number field's value.</summary>
		public static readonly Dictionary<string, string> Joins = new Dictionary<string, string>();

		internal static bool building;   // objects made now belong to a prefab placeholder, out of the scene
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly string[] exts = { "", ".txt", ".bytes", ".csv", ".json" };

		public static Object Load(string path) => (Object)LoadText(path) ?? Placeholder(path);
		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
		public static Object Load(string path, Type type)
		{
			if (type == typeof(TextAsset)) return LoadText(path);
			Object o = Load(path);
			if (o is GameObject g && typeof(Component).IsAssignableFrom(type)) return g.GetComponent(type);
			return type.IsInstanceOfType(o) ? o : null;
		}

		static TextAsset LoadText(string path)
		{
			foreach (string e in exts)
			{
				string f = Path.Combine(Root, path + e);
				if (File.Exists(f)) return new TextAsset(File.ReadAllBytes(f)) { name = Path.GetFileName(path) };
			}
			return null;
		}

		// A prefab that is not here: a blank object named by the path, with the component class named by its last part.
		static GameObject Placeholder(string path)
		{
			if (prefabs.TryGetValue(path, out GameObject g) && g) return g;
			bool was = building;
			building = true;
			try
			{
				g = new GameObject(path);
				Type t = FindType(path.Substring(path.LastIndexOf('/') + 1));
				if (t != null) g.AddCore(t, 0);
			}
			finally { building = was; }
			return prefabs[path] = g;
		}

		// Public fields of UnityEngine.Object types on a game component get blank placeholder children named by the field.
		internal static void Fill(Component c, int depth)
		{
			Type type = c.GetType();
			if (type.Assembly == typeof(Object).Assembly || depth > 3) return;
			bool was = building;
			building = c.gameObject.asset;
			try
			{
				foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
				{
					Type ft = f.FieldType;
					if (!ft.IsPrimitive && !typeof(Object).IsAssignableFrom(ft)) continue;
					string joined = Joined(c, type.Name + "." + f.Name), name = joined ?? f.Name;
					if (ft.IsPrimitive) { if (joined != null) f.SetValue(c, Convert.ChangeType(joined, ft, System.Globalization.CultureInfo.InvariantCulture)); continue; }
					if (joined == "" || f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || f.GetValue(c) is Object v && v) continue;
					bool asGo = ft.IsAssignableFrom(typeof(GameObject)), asT = ft.IsAssignableFrom(typeof(Transform));
					if (!asGo && !asT && (!typeof(Component).IsAssignableFrom(ft) || ft.IsAbstract)) continue;
					// A field of a game class that an enclosing object carries (an item's window), or a blank child of it
					// named by the field (the window's panel), points to it.
					Component up = null;
					for (Transform p = joined != null ? c.transform : c.transform.parent; up == null && p != null && ft.Assembly == type.Assembly; p = p.parent)
						up = p.gameObject.Has(ft) ?? p.kids.Find(k => k.name == name && k.gameObject.placeholder)?.gameObject.Has(ft, true);
					if (up != null) { f.SetValue(c, up); continue; }
					// A panel's GameObject field named as the panel's own object is that object.
					if (asGo && name == c.gameObject.name) { f.SetValue(c, c.gameObject); continue; }
					var child = new GameObject(name) { placeholder = true };
					child.transform.SetParent(c.transform, false);
					f.SetValue(c, asGo ? child : asT ? child.transform : child.AddCore(ft, ft == type ? -1 : depth + 1));
				}
			}
			finally { building = was; }
		}

		static string Joined(Component c, string key)
		{
			if (Joins.TryGetValue(key, out string j) || Joins.TryGetValue(c.gameObject.name + "/" + key, out j)) return j;
			for (Transform p = c.transform.parent; p != null; p = p.parent)
				foreach (Component w in p.gameObject.comps) if (Joins.TryGetValue(w.GetType().Name + "/" + key, out j)) return j;
			return null;
		}

		static Dictionary<string, Type> types;
		static int typesFrom;
		static Type FindType(string name)
		{
			Assembly[] all = AppDomain.CurrentDomain.GetAssemblies();
			if (types == null || typesFrom != all.Length)
			{
				types = new Dictionary<string, Type>();
				typesFrom = all.Length;
				Assembly mine = typeof(Object).Assembly;
				foreach (Assembly a in all)
				{
					if (a != mine && !a.GetReferencedAssemblies().Any(n => n.Name == mine.GetName().Name)) continue;
					Type[] ts;
					try { ts = a.GetTypes(); } catch (ReflectionTypeLoadException e) { ts = e.Types.Where(t => t != null).ToArray(); }
					foreach (Type t in ts)
						if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters
							&& (!types.TryGetValue(t.Name, out Type had) || had.Namespace != null && t.Namespace == null))
							types[t.Name] = t;
				}
			}
			return types.TryGetValue(name, out Type found) ? found : null;
		}

		internal static void Clear()
		{
			foreach (GameObject g in prefabs.Values) foreach (GameObject x in g.Tree()) { x.destroyed = true; foreach (Component c in x.comps) c.destroyed = true; }
			prefabs.Clear();
		}
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; bytes = Encoding.UTF8.GetBytes(text); }
		internal TextAsset(byte[] data)
		{
			bytes = data;
			int bom = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
			text = Encoding.UTF8.GetString(data, bom, data.Length - bom);
		}
		public string text { get; }
		public byte[] bytes { get; }
		public override string ToString() => text;
	}
}
