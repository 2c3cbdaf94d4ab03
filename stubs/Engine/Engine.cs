// The host's side of the engine stand-in (not Unity API): the registry of live objects, the lifecycle
// (Awake/Start/Update/...), the player loop (Engine.Frame), scenes, input from the host; plus Unity's Time,
// Input and Screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 60f;
		internal static bool PointerOverUI;

		static string s_DataPath;
		public static string DataPath
		{
			get => s_DataPath;
			set { s_DataPath = value; Directory.CreateDirectory(value); PlayerPrefs.s_Loaded = false; }
		}

		internal static readonly List<GameObject> s_Objects = new List<GameObject>();
		internal static readonly List<Component> s_Components = new List<Component>();
		internal static readonly List<Object> s_Destroys = new List<Object>();
		internal static readonly List<string> s_Screenshots = new List<string>();
		internal static string s_PendingScene;
		internal static bool s_InFixed;
		static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		static bool s_Loading;
		static double s_FixedAcc;
		static GameObject s_ClickTarget;

		// ---- Scenes ----
		public static void RegisterScene(string name, Action build) => s_Scenes[name] = build;

		// Destroys every object not kept by DontDestroyOnLoad, then builds the scene. Awake and enabling of the
		// objects the build creates are deferred until it returns (fields are set first, as in a loaded scene).
		public static void LoadScene(string name)
		{
			Action build = s_Scenes[name];
			foreach (GameObject go in s_Objects.ToArray())
				if (go.m_Transform.m_Parent == null && !go.m_DontDestroy) DestroyNow(go);
			Application.s_LoadedLevelName = name;
			s_Loading = true;
			try { build(); }
			finally { s_Loading = false; }
			foreach (Component c in s_Components.ToArray()) Sync(c);
		}

		// ---- The player loop ----
		public static void Frame()
		{
			Time.s_UnscaledDelta = FrameTime;
			Time.s_Delta = FrameTime * Time.timeScale;
			Time.s_Time += Time.s_Delta;
			Starts();

			// 1) fixed steps: FixedUpdate, then physics
			if (Time.timeScale > 0f)
			{
				s_FixedAcc += Time.s_Delta;
				while (s_FixedAcc >= Time.fixedDeltaTime - 1e-5)
				{
					s_FixedAcc -= Time.fixedDeltaTime;
					s_InFixed = true;
					try
					{
						foreach (MonoBehaviour mb in Behaviours()) if (mb.m_On) Message(mb, "FixedUpdate");
						Physics2D.Step(Time.fixedDeltaTime);
					}
					finally { s_InFixed = false; }
				}
			}

			// 2) a click from the host (as the EventSystem's Update would), Start, Update; what the click switches on
			// gets its first Update next frame, as in Unity
			MonoBehaviour[] updating = Behaviours().Where(mb => mb.m_On && mb.m_Started).ToArray();
			if (s_ClickTarget != null) DeliverClick();
			Starts();
			foreach (MonoBehaviour mb in updating) if (mb.m_On) Message(mb, "Update");

			// 3) coroutines, then due Invokes
			foreach (MonoBehaviour mb in Behaviours())
				foreach (Coroutine co in mb.m_Coroutines.ToArray())
					if (Ready(co)) Step(co);
			foreach (MonoBehaviour mb in Behaviours()) RunInvokes(mb);

			// 4) animators
			foreach (Component c in s_Components.ToArray())
				if (c is Animator a && a.isActiveAndEnabled)
					a.Update(Time.deltaTime);

			// 5) LateUpdate
			foreach (MonoBehaviour mb in Behaviours()) if (mb.m_On && mb.m_Started) Message(mb, "LateUpdate");

			// 6) end of frame
			foreach (string file in s_Screenshots)
			{
				Directory.CreateDirectory(Path.GetDirectoryName(file));
				File.WriteAllBytes(file, Convert.FromBase64String(BlankPng));
			}
			s_Screenshots.Clear();
			foreach (Object d in s_Destroys) DestroyNow(d);
			s_Destroys.Clear();
			if (s_PendingScene != null)
			{
				string scene = s_PendingScene;
				s_PendingScene = null;
				LoadScene(scene);
			}
			Input.Clear();
			Time.frameCount++;
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
			for (int i = 0; i < frames; i++) Frame();
		}

		// A tap: Fire1 held and mouse button 0 up, not over UI; runs that frame.
		public static void Tap()
		{
			Input.s_Button = Input.s_MouseUp = true;
			Frame();
		}

		// A click on a UI object: Fire1 held and mouse button up over UI; the target's IPointerClickHandlers are
		// called at the start of the frame's update pass.
		public static void Click(GameObject target)
		{
			PointerOverUI = true;
			Input.s_Button = true;
			Input.s_MouseUp = true;
			s_ClickTarget = target;
			try { Frame(); }
			finally { PointerOverUI = false; s_ClickTarget = null; }
		}

		static void DeliverClick()
		{
			GameObject target = s_ClickTarget;
			s_ClickTarget = null;
			var data = new PointerEventData(EventSystem.current);
			foreach (Component c in target.m_Components.ToArray())
				if (c is IPointerClickHandler h) h.OnPointerClick(data);
		}

		// For tests: everything destroyed at once, time, input, prefs and URLs back to the start.
		public static void Reset(int seed)
		{
			foreach (Component c in s_Components) Kill(c);
			foreach (GameObject go in s_Objects) go.m_Destroyed = true;
			s_Objects.Clear();
			s_Components.Clear();
			s_Destroys.Clear();
			s_Screenshots.Clear();
			s_PendingScene = null;
			s_ClickTarget = null;
			s_FixedAcc = 0;
			s_InFixed = s_Loading = false;
			Time.s_Time = 0;
			Time.s_Delta = Time.s_UnscaledDelta = 0;
			Time.timeScale = 1f;
			Time.frameCount = 0;
			Input.Clear();
			PointerOverUI = false;
			Application.s_LoadedLevelName = "";
			Application.openedURLs.Clear();
			PlayerPrefs.s_Loaded = false;
			Physics2D.Reset();
			Random.InitState(seed);
		}

		// ---- Registry and lifecycle ----
		internal static void Register(GameObject go)
		{
			s_Objects.Add(go);
			s_Components.AddRange(go.m_Components);
		}

		internal static void Register(Component c) => s_Components.Add(c);

		internal static void RegisterTree(GameObject root)
		{
			var objects = new List<GameObject>();
			Collect(root, objects);
			foreach (GameObject go in objects) Register(go);
			foreach (GameObject go in objects)
				foreach (Component c in go.m_Components.ToArray()) Sync(c);
		}

		static void Collect(GameObject go, List<GameObject> into)
		{
			into.Add(go);
			foreach (Transform t in go.m_Transform.m_Children) Collect(t.gameObject, into);
		}

		// Brings a component to the state its object's activity asks for: Awake once when first active in the
		// hierarchy, the enable hook when active+enabled changes.
		internal static void Sync(Component c)
		{
			if (s_Loading) return;
			bool active = c.m_GameObject.activeInHierarchy;
			if (active && !c.m_Awoken)
			{
				c.m_Awoken = true;
				if (c is MonoBehaviour a) Message(a, "Awake");
			}
			bool on = active && (!(c is Behaviour b) || b.enabled);
			if (on != c.m_On)
			{
				c.m_On = on;
				c.EngineEnable(on);
			}
		}

		internal static void SyncTree(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray()) Sync(c);
			foreach (Transform t in go.m_Transform.m_Children.ToArray())
				if (t.gameObject.m_ActiveSelf) SyncTree(t.gameObject);
		}

		static void Starts()
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.m_On && !mb.m_Started) { mb.m_Started = true; Message(mb, "Start"); }
		}

		static MonoBehaviour[] Behaviours() => s_Components.OfType<MonoBehaviour>().ToArray();

		// Destroys at once; what is on is switched off first.
		internal static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed) return;
			if (obj is GameObject go)
			{
				DestroyTree(go);
				go.m_Transform.m_Parent?.m_Children.Remove(go.m_Transform);
			}
			else
			{
				var c = (Component)obj;
				DestroyComponent(c);
				c.m_GameObject.m_Components.Remove(c);
			}
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray()) DestroyComponent(c);
			foreach (Transform t in go.m_Transform.m_Children.ToArray()) DestroyTree(t.gameObject);
			go.m_Destroyed = true;
			s_Objects.Remove(go);
		}

		static void DestroyComponent(Component c)
		{
			if (c.m_On)
			{
				c.m_On = false;
				c.EngineEnable(false);
			}
			Kill(c);
			s_Components.Remove(c);
		}

		static void Kill(Component c)
		{
			c.m_Destroyed = true;
			if (c is MonoBehaviour mb) { mb.StopAllCoroutines(); mb.m_Invokes.Clear(); }
		}

		// ---- Coroutines and Invoke ----
		static bool Ready(Coroutine co) => Time.frameCount >= co.m_Frame && Time.s_Time >= co.m_Until - 1e-5;

		// Runs a coroutine to its next yield and records how long it waits.
		internal static void Step(Coroutine co)
		{
			co.m_Until = 0;
			if (!co.m_Root.MoveNext()) { co.Stop(); return; }
			co.m_Frame = Time.frameCount + 1;
			if (co.m_Root.Current is WaitForSeconds ws) co.m_Until = Time.s_Time + ws.m_Seconds;
		}

		static void RunInvokes(MonoBehaviour mb)
		{
			if (mb.m_Invokes.Count == 0) return;
			foreach (MonoBehaviour.Invocation inv in mb.m_Invokes.ToArray())
			{
				if (inv.due > Time.s_Time + 1e-5) continue;
				if (inv.repeat > 0f) inv.due += inv.repeat;
				else mb.m_Invokes.Remove(inv);
				Call(mb, inv.method, null);
			}
		}

		// ---- Messages by name (any access level, anywhere in the class hierarchy), cached per type ----
		static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();

		static MethodInfo FindMethod(Type type, string name)
		{
			if (s_Methods.TryGetValue((type, name), out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name);
			return s_Methods[(type, name)] = m;
		}

		static void Message(MonoBehaviour mb, string name) => Call(mb, name, null);

		// Calls the method if the object has it.
		internal static void Call(MonoBehaviour target, string method, object arg)
		{
			MethodInfo m = FindMethod(target.GetType(), method);
			m?.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null);
		}

		// Calls a method without parameters and returns what it returns.
		internal static object Invoke(MonoBehaviour target, string method) => FindMethod(target.GetType(), method).Invoke(target, null);

		// Sends a message to every MonoBehaviour of the object (as collisions, triggers and animation events do).
		internal static void Send(GameObject go, string method, object arg)
		{
			foreach (Component c in go.m_Components.ToArray())
				if (c is MonoBehaviour mb) Call(mb, method, arg);
		}

		const string BlankPng = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4//8/AAX+Av4N70a4AAAAAElFTkSuQmCC";
	}

	public static class Time
	{
		internal static double s_Time;
		internal static float s_Delta, s_UnscaledDelta;
		public static float deltaTime => Engine.s_InFixed ? fixedDeltaTime : s_Delta;
		public static float unscaledDeltaTime => s_UnscaledDelta;
		public static float fixedDeltaTime => 0.02f;
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; internal set; }
	}

	// Input as the host feeds it (Engine.Tap / Engine.Click): "Fire1" and mouse button 0, all the game asks for.
	public static class Input
	{
		internal static bool s_Button, s_MouseUp;
		public static bool GetButton(string buttonName) => s_Button;
		public static bool GetMouseButtonUp(int button) => s_MouseUp;
		internal static void Clear() => s_Button = s_MouseUp = false;
	}

	// A fixed screen size.
	public static class Screen
	{
		public static int width => 640;
		public static int height => 1136;
	}
}
