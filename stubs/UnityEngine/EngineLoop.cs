// Stand-in for the Unity engine (UnityEngine): the player loop (frames, Start/Update/LateUpdate, coroutines, Destroy), for the host and tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();          // scene objects, in creation order
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<(Object obj, double at)> destroyQueue = new List<(Object, double)>();
		internal static double now;

		/// <summary>Raised by Application.LoadLevel with the scene name, after the old scene's objects are destroyed.</summary>
		public static Action<string> LevelRequested;
		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested;
		/// <summary>Exceptions thrown by the game inside life-cycle calls, messages and coroutines (logged, as Unity does).</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();

		public static IEnumerable<GameObject> Roots => RootList();
		internal static List<GameObject> RootList() => objects.FindAll(g => !g.destroyed && g.transform.up == null);

		/// <summary>One frame: time, pending Start, Update, coroutines, LateUpdate, then the objects destroyed this frame.</summary>
		public static void Step(float dt)
		{
			Time.frameCount++;
			Time.deltaTime = dt * Time.timeScale;
			Time.unscaledDeltaTime = dt;
			now += Time.deltaTime;
			// Time.realtimeSinceStartup grows only by the dt passed to Step, not with the wall
			// clock as in Unity.
			Time.realtimeSinceStartup += dt;
			for (int pass = 0, started = 1; pass < 10 && started > 0; pass++)
			{
				started = 0;
				foreach (MonoBehaviour m in behaviours.ToArray())
					if (!m.started && Runs(m)) { m.started = true; started++; Hook(m, Start); }
			}
			foreach (MonoBehaviour m in behaviours.ToArray()) if (m.started && Runs(m)) Hook(m, Update);
			foreach (Coroutine c in routines.ToArray()) if (c.Ready && !c.owner.destroyed && c.owner.go.Live) c.Advance();
			routines.RemoveAll(c => c.done);
			foreach (MonoBehaviour m in behaviours.ToArray()) if (m.started && Runs(m)) Hook(m, LateUpdate);
			while (true)
			{
				int i = destroyQueue.FindIndex(d => d.at <= now + 1e-6);
				if (i < 0) break;
				Object o = destroyQueue[i].obj;
				destroyQueue.RemoveAt(i);
				DestroyNow(o);
			}
			behaviours.RemoveAll(m => m.destroyed);
			objects.RemoveAll(g => g.destroyed);
		}

		static bool Runs(MonoBehaviour m) => !m.destroyed && m.awoken && m.enabled && m.go.Live;

		/// <summary>Drops every object and all pending work, and sets the clock back to zero.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects) { g.destroyed = true; foreach (Component c in g.comps) c.destroyed = true; }
			objects.Clear(); behaviours.Clear(); routines.Clear(); destroyQueue.Clear(); Exceptions.Clear();
			Resources.Clear();
			now = 0; Time.frameCount = 0; Time.deltaTime = Time.unscaledDeltaTime = Time.realtimeSinceStartup = 0; Time.timeScale = 1;
			QuitRequested = false;
			// After every Reset the platform reads as Android, whatever machine the code runs on,
			// where Unity reports the real platform.
			Application.platform = RuntimePlatform.Android;
			Application.loadedLevelName = "";
			// Random restarts from seed 0 on every Reset, so runs repeat, where Unity seeds its
			// generator from an arbitrary value when the player starts.
			Random.state = new System.Random(0);
		}

		internal static void LoadLevel(string name)
		{
			foreach (GameObject r in RootList()) if (!r.keep) DestroyNow(r);
			Application.loadedLevelName = name;
			LevelRequested?.Invoke(name);
		}

		/// <summary>
		/// A Transform passed here takes its whole game object with it in this stub, while Unity
		/// refuses to destroy a Transform component and logs an error instead.
		/// </summary>
		internal static void DestroyNow(Object o)
		{
			if ((object)o == null || o.destroyed) return;
			if (o is GameObject g)
			{
				List<GameObject> tree = g.Tree();
				foreach (GameObject x in tree) foreach (Component c in x.comps.ToArray()) if (c is MonoBehaviour m) m.Deactivate();
				foreach (GameObject x in tree) foreach (Component c in x.comps.ToArray()) if (c is MonoBehaviour m && m.awoken && !m.destroyed) Hook(m, OnDestroy);
				g.transform.up?.kids.Remove(g.transform);
				foreach (GameObject x in tree) { x.destroyed = true; foreach (Component c in x.comps) c.destroyed = true; }
			}
			else if (o is Transform t) DestroyNow(t.gameObject);
			else if (o is Component c)
			{
				if (c is MonoBehaviour m) { m.Deactivate(); if (m.awoken) Hook(m, OnDestroy); }
				c.go.comps.Remove(c);
				c.destroyed = true;
			}
			else o.destroyed = true;
		}

		// --- calls by reflection, public or not; exceptions are logged as Unity does
		internal const int Awake = 0, Start = 1, Update = 2, LateUpdate = 3, OnEnable = 4, OnDisable = 5, OnDestroy = 6;
		static readonly string[] hookNames = { "Awake", "Start", "Update", "LateUpdate", "OnEnable", "OnDisable", "OnDestroy" };
		static readonly Dictionary<Type, MethodInfo[]> hooks = new Dictionary<Type, MethodInfo[]>();
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static void Hook(MonoBehaviour m, int which)
		{
			Type type = m.GetType();
			if (!hooks.TryGetValue(type, out MethodInfo[] found))
			{
				hooks[type] = found = new MethodInfo[hookNames.Length];
				for (int i = 0; i < hookNames.Length; i++)
					for (Type t = type; t != null && t != typeof(MonoBehaviour) && found[i] == null; t = t.BaseType)
						found[i] = t.GetMethod(hookNames[i], All, null, Type.EmptyTypes, null);
			}
			if (found[which] != null && Call(m, found[which], null, out object r) && r is IEnumerator e) m.StartCoroutine(e);
		}

		static readonly Dictionary<(Type, string), MethodInfo[]> named = new Dictionary<(Type, string), MethodInfo[]>();

		// Calls the method of that name taking the value if it takes one parameter, or nothing if it takes none.
		internal static bool CallByName(MonoBehaviour m, string name, object value, bool hasValue, out object result)
		{
			result = null;
			Type type = m.GetType();
			if (!named.TryGetValue((type, name), out MethodInfo[] ms))
			{
				var list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
					foreach (MethodInfo mi in t.GetMethods(All)) if (mi.Name == name && mi.GetParameters().Length <= 1) list.Add(mi);
				named[(type, name)] = ms = list.ToArray();
			}
			MethodInfo pick = null;
			foreach (MethodInfo mi in ms) if (pick == null || Score(mi, value, hasValue) > Score(pick, value, hasValue)) pick = mi;
			if (pick == null) return false;
			ParameterInfo[] pp = pick.GetParameters();
			object[] args = pp.Length == 0 ? null : new[] { Convert(value, pp[0].ParameterType) };
			Call(m, pick, args, out result);
			return true;
		}
		static int Score(MethodInfo mi, object value, bool hasValue)
		{
			ParameterInfo[] ps = mi.GetParameters();
			return ps.Length == 0 ? (hasValue && value != null ? 1 : 3) : value != null && ps[0].ParameterType.IsInstanceOfType(value) ? 4 : 2;
		}

		static object Convert(object v, Type to)
		{
			if (v == null) return to.IsValueType ? Activator.CreateInstance(to) : null;
			if (to.IsInstanceOfType(v) || !(v is IConvertible)) return v;
			try { return to.IsEnum ? Enum.ToObject(to, v) : System.Convert.ChangeType(v, to); } catch { return v; }
		}

		static bool Call(object target, MethodInfo mi, object[] args, out object result)
		{
			try { result = mi.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); return true; }
			catch (Exception e) { Report(e); result = null; return false; }
		}

		internal static void Report(Exception e)
		{
			Exceptions.Add(e);
			Debug.LogException(e);
		}
	}
}
