// Stand-in for Unity's Component, Behaviour and MonoBehaviour (UnityEngine): forwarding to the GameObject,
// enabled, coroutines and Invoke; plus Coroutine and WaitForSeconds.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		[NonSerialized] internal GameObject m_GameObject;
		[NonSerialized] internal bool m_Awoken, m_Started, m_On;

		public GameObject gameObject => m_GameObject;
		public Transform transform => m_GameObject.m_Transform;
		public override string name => m_GameObject.name;
		public bool CompareTag(string tag) => m_GameObject.CompareTag(tag);

		public T GetComponent<T>() => m_GameObject.GetComponent<T>();
		public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
		public T GetComponentInChildren<T>() => m_GameObject.GetComponentInChildren<T>(false);
		public T[] GetComponentsInChildren<T>() => m_GameObject.GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => m_GameObject.GetComponentInParent<T>();

		// Engine hook (not Unity API): when the component turns on/off.
		internal virtual void EngineEnable(bool on) { }
	}

	public class Behaviour : Component
	{
		bool m_Enabled = true;
		public bool enabled
		{
			get => m_Enabled;
			set { if (m_Enabled != value) { m_Enabled = value; Engine.Sync(this); } }
		}
		public bool isActiveAndEnabled => m_Enabled && m_GameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Engine.Frame steps the coroutines of every registered MonoBehaviour, so they keep
		/// running after the GameObject is deactivated, whereas Unity stops them then.
		/// </summary>
		[NonSerialized] internal List<Coroutine> m_Coroutines = new List<Coroutine>();
		[NonSerialized] internal List<Invocation> m_Invokes = new List<Invocation>();

		internal sealed class Invocation { public string method; public double due; public float repeat; }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine(this, routine);
			m_Coroutines.Add(co);
			// Engine.Step treats only a yielded WaitForSeconds as a wait; a yielded IEnumerator or
			// Coroutine just resumes this routine next frame instead of waiting for it to finish,
			// unlike Unity.
			Engine.Step(co);
			return co;
		}
		public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Invoke(this, methodName));

		public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in m_Coroutines.ToArray()) if (c.m_Root == routine) c.Stop(); }
		public void StopAllCoroutines() { foreach (Coroutine c in m_Coroutines.ToArray()) c.Stop(); }

		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1f);
		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			m_Invokes.Add(new Invocation { method = methodName, due = Time.s_Time + time, repeat = repeatRate });
		public void CancelInvoke(string methodName) => m_Invokes.RemoveAll(i => i.method == methodName);
		public bool IsInvoking(string methodName) => m_Invokes.Exists(i => i.method == methodName);
	}

	public sealed class Coroutine
	{
		internal readonly MonoBehaviour m_Owner;
		internal readonly IEnumerator m_Root;
		internal int m_Frame;            // resume at this frame or later
		internal double m_Until;         // resume when the game time reaches this

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_Owner = owner;
			m_Root = routine;
		}

		internal void Stop() => m_Owner.m_Coroutines.Remove(this);
	}

	public sealed class WaitForSeconds
	{
		internal readonly float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}
}
