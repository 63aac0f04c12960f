// Stand-in for the Unity engine (UnityEngine): MonoBehaviour (life cycle, coroutines), Coroutine, WaitForSeconds.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, enableCalled;
		internal List<Coroutine> routines = new List<Coroutine>();

		public static void print(object message) => Debug.Log(message);

		internal override void ResetCopy() { awoken = started = enableCalled = false; routines = new List<Coroutine>(); }

		// Awake once the object is first active in the scene, then OnEnable while enabled.
		internal void Activate()
		{
			if (destroyed || !go.Live) return;
			if (!awoken) { awoken = true; EngineLoop.Hook(this, EngineLoop.Awake); }
			if (enabled && !enableCalled && !destroyed && go.Live) { enableCalled = true; EngineLoop.Hook(this, EngineLoop.OnEnable); }
		}
		internal void Deactivate()
		{
			if (enableCalled) { enableCalled = false; EngineLoop.Hook(this, EngineLoop.OnDisable); }
			StopAllCoroutines();
		}
		internal override void EnabledChanged()
		{
			if (go == null || !go.Live || !awoken) return;
			if (enabled && !enableCalled) { enableCalled = true; EngineLoop.Hook(this, EngineLoop.OnEnable); }
			else if (!enabled && enableCalled) { enableCalled = false; EngineLoop.Hook(this, EngineLoop.OnDisable); }
		}

		// --- coroutines: the first step runs at once, then one step a frame after Update (or when its wait is over)
		public Coroutine StartCoroutine(IEnumerator routine) => Run(routine, null, null);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public Coroutine StartCoroutine(string methodName, object value)
		{
			if (!EngineLoop.CallByName(this, methodName, value, value != null, out object r) || !(r is IEnumerator e))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Run(e, methodName, null);
		}

		internal Coroutine Run(IEnumerator routine, string method, Coroutine parent)
		{
			if (routine == null) return null;
			if (destroyed || !go.Live)
			{
				// This stub logs a warning here, where Unity reports the same text as an error.
				Debug.LogWarning("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = this, routine = routine, method = method, parent = parent };
			routines.Add(c);
			EngineLoop.routines.Add(c);
			c.Advance();
			return c;
		}

		public void StopCoroutine(string methodName) { foreach (Coroutine c in routines.ToArray()) if (c.method == methodName) c.Stop(); }
		public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in routines.ToArray()) if (c.routine == routine) c.Stop(); }
		public void StopCoroutine(Coroutine routine) => routine?.Stop();
		public void StopAllCoroutines() { foreach (Coroutine c in routines.ToArray()) c.Stop(); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string method;
		internal Coroutine parent;      // set for a nested IEnumerator: it stops with its parent
		internal Coroutine waitingFor;
		internal bool done;
		internal int wakeFrame;
		internal double wakeTime;
		readonly List<Coroutine> waiters = new List<Coroutine>();

		internal bool Ready => !done && waitingFor == null && Time.frameCount >= wakeFrame && EngineLoop.now + 1e-6 >= wakeTime;

		internal void Advance()
		{
			while (!done)
			{
				bool more;
				try { more = routine.MoveNext(); }
				catch (Exception e) { EngineLoop.Report(e); more = false; }
				if (done) return;
				if (!more) { Finish(); return; }
				object y = routine.Current;
				wakeFrame = Time.frameCount + 1;
				wakeTime = 0;
				if (y is WaitForSeconds w) wakeTime = EngineLoop.now + w.seconds;
				else if (y is IEnumerator e) { if (!WaitFor(owner.Run(e, null, this))) continue; }
				else if (y is Coroutine c) { if (!WaitFor(c)) continue; }
				return;
			}
		}

		bool WaitFor(Coroutine c)
		{
			if (c == null || c.done) return false;
			waitingFor = c;
			c.waiters.Add(this);
			return true;
		}

		void Finish()
		{
			done = true;
			owner.routines.Remove(this);
			foreach (Coroutine w in waiters) if (!w.done && w.waitingFor == this) { w.waitingFor = null; w.Advance(); }
		}

		internal void Stop()
		{
			if (done) return;
			done = true;
			owner.routines.Remove(this);
			if (waitingFor != null && waitingFor.parent == this) waitingFor.Stop();
		}
	}
}
