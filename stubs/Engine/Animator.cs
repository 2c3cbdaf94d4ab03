// Stand-in for Unity's Animator (UnityEngine) with a plain state machine. The controller is scene data the host
// builds (RuntimeAnimatorController: states with a length, loop flag, exit-time next state, behaviours and
// animation events, an optional pose function for the clip's curves; transitions on triggers). States advance in
// time, pose their object, send their animation events (SendMessage) and call their StateMachineBehaviours.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class RuntimeAnimatorController : Object
	{
		public string defaultState;
		public readonly List<AnimatorState> states = new List<AnimatorState>();
		public readonly List<AnimatorTransition> transitions = new List<AnimatorTransition>();

		public AnimatorState AddState(string name, float length = 1f, bool loop = false, string next = null)
		{
			var s = new AnimatorState { name = name, length = length, loop = loop, next = next };
			states.Add(s);
			return s;
		}

		// From any state. Taken when the trigger is set (and consumes it).
		public void AddTransition(string to, string trigger)
		{
			transitions.Add(new AnimatorTransition { to = to, trigger = trigger });
		}

		public AnimatorState GetState(string name) => states.FirstOrDefault(s => s.name == name);
	}

	public class AnimatorState
	{
		public string name;
		public float length = 1f;                                    // seconds
		public bool loop;
		public string next;                                          // exit-time transition target (null: stay)
		public readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>(); // prototypes
		public readonly List<AnimationEvent> events = new List<AnimationEvent>();
		public Action<GameObject, float> pose;                       // the clip's curves: poses the object at a normalized time
	}

	public class AnimatorTransition
	{
		public string to, trigger;
	}

	// An animation event: at the state's normalized time (0..1), SendMessage(functionName, parameter).
	public class AnimationEvent
	{
		public float time;
		public string functionName;
		public object parameter;
	}

	public struct AnimatorStateInfo
	{
		internal AnimatorStateInfo(float normalizedTime) { this.normalizedTime = normalizedTime; }
		public float normalizedTime { get; }
	}

	public class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	public sealed class Animator : Behaviour
	{
		RuntimeAnimatorController m_Controller;
		[NonSerialized] AnimatorState m_State;
		[NonSerialized] float m_Time, m_EventCursor;
		[NonSerialized] Dictionary<string, float> m_Params;
		[NonSerialized] HashSet<string> m_Triggers = new HashSet<string>();
		[NonSerialized] Dictionary<AnimatorState, StateMachineBehaviour[]> m_Behaviours = new Dictionary<AnimatorState, StateMachineBehaviour[]>();

		// The default state is entered on the next update.
		public RuntimeAnimatorController runtimeAnimatorController { set => m_Controller = value; }

		Dictionary<string, float> Params => m_Params ??= new Dictionary<string, float>();

		public void SetTrigger(string name) => m_Triggers.Add(name);
		public void SetInteger(string name, int value) => Params[name] = value;
		public int GetInteger(string name) => Params.TryGetValue(name, out float v) ? (int)v : 0;
		public void SetFloat(string name, float value) => Params[name] = value;
		public float GetFloat(string name) => Params.TryGetValue(name, out float v) ? v : 0f;

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => Info(m_State, m_Time);

		static AnimatorStateInfo Info(AnimatorState s, float time) =>
			s == null ? default : new AnimatorStateInfo(time / Len(s));

		static float Len(AnimatorState s) => Mathf.Max(s.length, 1e-4f);

		// Switches now, to the state at normalizedTime (the same state: only its time is set).
		public void Play(string stateName, int layer, float normalizedTime)
		{
			AnimatorState s = m_Controller.GetState(stateName);
			if (s != m_State) Switch(s, normalizedTime);
			else { m_Time = normalizedTime * Len(s); m_EventCursor = normalizedTime - 1e-6f; }
		}

		// One step: advance the time, send the crossed animation events, OnStateUpdate, then the first transition
		// whose trigger is set, else the exit-time one.
		public void Update(float deltaTime)
		{
			if (m_State == null) Switch(m_Controller.GetState(m_Controller.defaultState), 0f);
			AnimatorState state = m_State;
			m_Time += deltaTime;
			float n = m_Time / Len(state);
			state.pose?.Invoke(gameObject, state.loop ? n % 1f : Mathf.Min(n, 1f));
			FireEvents(state, n);
			if (m_State != state || m_Destroyed) return;
			AnimatorStateInfo info = Info(state, m_Time);
			foreach (StateMachineBehaviour b in Behaviours(state))
			{
				try { b.OnStateUpdate(this, info, 0); }
				catch (Exception e) { Debug.LogException(e); }
				if (m_State != state) return;
			}
			foreach (AnimatorTransition t in m_Controller.transitions)
			{
				if (!m_Triggers.Contains(t.trigger)) continue;
				m_Triggers.Remove(t.trigger);
				Switch(m_Controller.GetState(t.to), 0f);
				return;
			}
			if (state.next != null && n >= 1f) Switch(m_Controller.GetState(state.next), 0f);
		}

		void FireEvents(AnimatorState state, float n)
		{
			float from = m_EventCursor;
			m_EventCursor = n;
			int last = state.loop ? Mathf.FloorToInt(n) : 0;
			for (int k = Mathf.Max(0, Mathf.FloorToInt(from)); k <= last; k++)
				foreach (AnimationEvent e in state.events.OrderBy(e => e.time))
				{
					float t = k + e.time;
					if (t <= from || t > n) continue;
					gameObject.SendMessage(e.functionName, e.parameter, SendMessageOptions.DontRequireReceiver);
					if (m_State != state || m_Destroyed) return;
				}
		}

		void Switch(AnimatorState to, float normalizedTime)
		{
			AnimatorState old = m_State;
			if (old != null)
			{
				AnimatorStateInfo info = Info(old, m_Time);
				foreach (StateMachineBehaviour b in Behaviours(old))
				{
					try { b.OnStateExit(this, info, 0); }
					catch (Exception e) { Debug.LogException(e); }
				}
				if (m_State != old) return;
			}
			m_State = to;
			m_Time = normalizedTime * Len(to);
			m_EventCursor = normalizedTime - 1e-6f;
			AnimatorStateInfo enter = Info(to, m_Time);
			foreach (StateMachineBehaviour b in Behaviours(to))
			{
				try { b.OnStateEnter(this, enter, 0); }
				catch (Exception e) { Debug.LogException(e); }
				if (m_State != to) return;
			}
		}

		// As in Unity, an object going inactive resets the state machine and its parameters.
		internal override void EngineEnable(bool on)
		{
			if (!on && !gameObject.activeInHierarchy) { m_State = null; m_Params = null; m_Triggers.Clear(); }
		}

		// This Animator's own copies of the state's behaviour prototypes.
		StateMachineBehaviour[] Behaviours(AnimatorState s)
		{
			if (!m_Behaviours.TryGetValue(s, out StateMachineBehaviour[] list))
				m_Behaviours[s] = list = s.behaviours.Select(p => Instantiate(p)).ToArray();
			return list;
		}
	}
}
