// Stand-in for the Unity engine: MonoBehaviour (messages by reflection, Invoke, coroutines) and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal float wakeTime;
		internal Coroutine waitingFor;
		internal bool done;

		// runs the routine up to its next yield
		internal void step()
		{
			if (done) return;
			if (waitingFor != null && !waitingFor.done) return;
			if (Time.time < wakeTime) return;
			waitingFor = null;
			bool more;
			try { more = routine.MoveNext(); }
			catch (Exception e) { Host.report(e); more = false; }
			if (!more) { done = true; return; }
			object y = routine.Current;
			// WaitForEndOfFrame, WaitForFixedUpdate and null all resume at the next frame's
			// coroutine pass after Update. Unity resumes WaitForEndOfFrame at the end of the same
			// frame and WaitForFixedUpdate after FixedUpdate.
			if (y is WaitForSeconds) wakeTime = Time.time + ((WaitForSeconds)y).seconds;
			else if (y is Coroutine) waitingFor = (Coroutine)y;
			else if (y is IEnumerator) waitingFor = owner.StartCoroutine((IEnumerator)y);
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, live, started;

		public bool useGUILayout = true;

		internal void wake()
		{
			if (!awake)
			{
				awake = true;
				Host.message(this, "Awake");
				if (destroyed || !gameObject.activeInHierarchy) return;
			}
			if (enabledValue && !live) enable();
		}
		internal void enable()
		{
			live = true;
			Host.message(this, "OnEnable");
		}
		internal void sleep()
		{
			if (live) disable();
			Host.stopCoroutines(this, null);
		}
		internal void disable()
		{
			live = false;
			Host.message(this, "OnDisable");
		}

		public void Invoke(string methodName, float time) { Host.invokes.Add(new Host.Invocation(this, methodName, time, -1f)); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.invokes.Add(new Host.Invocation(this, methodName, time, repeatRate)); }
		public void CancelInvoke() { Host.invokes.RemoveAll(i => i.owner == this); }
		public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
		public bool IsInvoking(string methodName) { return Host.invokes.Exists(i => i.owner == this && i.method == methodName); }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this, routine = routine };
			Host.coroutines.Add(c);
			c.step();
			return c;
		}
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			System.Reflection.MethodInfo m = Host.messageMethod(GetType(), methodName, value);
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
			Coroutine c = StartCoroutine((IEnumerator)m.Invoke(this, args));
			c.methodName = methodName;
			return c;
		}
		public void StopCoroutine(string methodName) { Host.stopCoroutines(this, c => c.methodName == methodName); }
		public void StopCoroutine(IEnumerator routine) { Host.stopCoroutines(this, c => c.routine == routine); }
		public void StopCoroutine(Coroutine routine) { Host.stopCoroutines(this, c => c == routine); }
		public void StopAllCoroutines() { Host.stopCoroutines(this, null); }

		public static void print(object message) { Debug.Log(message); }
	}
}
