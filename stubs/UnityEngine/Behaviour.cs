// Stand-in for Unity's Behaviour and MonoBehaviour: the script calls (Awake, OnEnable, Start, Update, LateUpdate), coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool awoken, started, onEnabled;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (!awoken || !gameObject.activeInHierarchy) return;
				if (value) Enable(); else Disabled(false);
			}
		}

		internal bool Running { get { return !destroyed && isEnabled && gameObject.activeInHierarchy; } }

		internal void Awaken()
		{
			if (awoken) return;
			awoken = true;
			Engine.behaviours.Add(this);
			Call("Awake");
		}

		internal object Call(string method, params object[] args)
		{
			System.Reflection.MethodInfo m = Engine.Method(GetType(), method);
			return m == null ? null : m.Invoke(this, m.GetParameters().Length == 0 ? null : args);
		}

		internal void Enable()
		{
			if (onEnabled) return;
			onEnabled = true;
			Call("OnEnable");
		}

		internal virtual void Disabled(bool deactivated)
		{
			onEnabled = false;
			Call("OnDisable");
		}

		internal override Component Copy()
		{
			Behaviour b = (Behaviour)base.Copy();
			b.awoken = b.started = b.onEnabled = false;
			return b;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal List<Coroutine> coroutines = new List<Coroutine>();
		internal List<Engine.Invocation> invokes = new List<Engine.Invocation>();

		/// <summary>
		/// Unity refuses to start a coroutine on an inactive game object and logs an error. This
		/// stub starts the routine and runs its first step whatever the object's state.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { routine = routine, owner = this };
			coroutines.Add(c);
			Engine.coroutines.Add(c);
			c.Step();
			return c;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in coroutines) c.done = true;
			coroutines.Clear();
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			invokes.Add(new Engine.Invocation { owner = this, method = methodName, next = Time.time + time, rate = repeatRate });
		}

		public void CancelInvoke() { invokes.Clear(); }

		internal override void Disabled(bool deactivated)
		{
			base.Disabled(deactivated);
			if (deactivated || destroyed) StopAllCoroutines();
		}

		internal override Component Copy()
		{
			MonoBehaviour m = (MonoBehaviour)base.Copy();
			m.coroutines = new List<Coroutine>();
			m.invokes = new List<Engine.Invocation>();
			return m;
		}
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal bool done, endOfFrame;
		internal float waitUntil;
		internal Coroutine waitFor;

		internal bool Ready { get { return !endOfFrame && Time.time >= waitUntil && (waitFor == null || waitFor.done); } }

		internal void Step()
		{
			waitFor = null;
			endOfFrame = false;
			if (done) return;
			if (!routine.MoveNext()) { done = true; owner.coroutines.Remove(this); return; }
			object y = routine.Current;
			if (y is WaitForSeconds) waitUntil = Time.time + ((WaitForSeconds)y).seconds;
			else if (y is WaitForEndOfFrame) endOfFrame = true;
			else if (y is Coroutine) waitFor = (Coroutine)y;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }
}
