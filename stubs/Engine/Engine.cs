// The host's side of the engine stand-in (not Unity API): the registry of live objects, the lifecycle
// (Awake/OnEnable/Start/...), the player loop (Engine.Frame), scenes, input from the host; plus Unity's Time,
// Input and Screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public static class Engine
	{
		public static float FrameTime = 1f / 60f;
		public static TextWriter Log = Console.Error;
		public static bool PointerOverUI;

		static string s_DataPath = Path.Combine(Path.GetTempPath(), "unity-data");
		public static string DataPath
		{
			get => s_DataPath;
			set { s_DataPath = value; Directory.CreateDirectory(value); PlayerPrefs.s_Loaded = false; }
		}

		internal static readonly List<GameObject> s_Objects = new List<GameObject>();
		internal static readonly List<Component> s_Components = new List<Component>();
		internal static readonly List<(Object obj, double time)> s_Destroys = new List<(Object, double)>();
		internal static readonly List<AsyncOperation> s_LoadOps = new List<AsyncOperation>();
		internal static readonly List<string> s_Screenshots = new List<string>();
		internal static string s_PendingScene;
		internal static bool s_InFixed;
		static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		static bool s_Loading;
		static double s_FixedAcc;
		static GameObject s_ClickTarget;

		// ---- Scenes ----
		public static void RegisterScene(string name, Action build) => s_Scenes[name] = build;

		// Destroys every object not kept by DontDestroyOnLoad, then builds the scene. Awake/OnEnable of the
		// objects the build creates are deferred until it returns (fields are set first, as in a loaded scene).
		public static void LoadScene(string name)
		{
			if (!s_Scenes.TryGetValue(name, out Action build)) { Debug.LogError("Scene '" + name + "' is not registered"); return; }
			foreach (GameObject go in s_Objects.ToArray())
				if (go.m_Transform.m_Parent == null && !go.m_DontDestroy) DestroyNow(go, true);
			Application.s_LoadedLevelName = name;
			Time.s_LevelLoad = Time.s_Time;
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
			Time.s_Unscaled += FrameTime;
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
						foreach (MonoBehaviour mb in Behaviours()) if (mb.m_On && !mb.m_Destroyed) Message(mb, "FixedUpdate");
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
			foreach (MonoBehaviour mb in updating) if (mb.m_On && mb.m_Started && !mb.m_Destroyed) Message(mb, "Update");

			// 3) coroutines, then due Invokes
			foreach (MonoBehaviour mb in Behaviours())
				foreach (Coroutine co in mb.m_Coroutines.ToArray())
					if (!co.m_Done && !co.m_EndOfFrame && Ready(co)) Step(co);
			foreach (MonoBehaviour mb in Behaviours()) RunInvokes(mb);

			// 4) animators
			foreach (Component c in s_Components.ToArray())
				if (c is Animator a && !a.m_Destroyed && a.isActiveAndEnabled)
					a.Update(Time.deltaTime);

			// 5) LateUpdate
			foreach (MonoBehaviour mb in Behaviours()) if (mb.m_On && mb.m_Started && !mb.m_Destroyed) Message(mb, "LateUpdate");

			// 6) end of frame
			foreach (MonoBehaviour mb in Behaviours())
				foreach (Coroutine co in mb.m_Coroutines.ToArray())
					if (!co.m_Done && co.m_EndOfFrame) Step(co);
			foreach (string file in s_Screenshots)
			{
				Directory.CreateDirectory(Path.GetDirectoryName(file));
				File.WriteAllBytes(file, Convert.FromBase64String(BlankPng));
			}
			s_Screenshots.Clear();
			for (int guard = 0; guard < 100; guard++)
			{
				var due = s_Destroys.Where(d => d.time <= Time.s_Time + 1e-5).ToList();
				if (due.Count == 0) break;
				s_Destroys.RemoveAll(d => due.Contains(d));
				foreach (var d in due) DestroyNow(d.obj, true);
			}
			if (s_PendingScene != null)
			{
				string scene = s_PendingScene;
				s_PendingScene = null;
				LoadScene(scene);
				foreach (AsyncOperation op in s_LoadOps) op.isDone = true;
				s_LoadOps.Clear();
			}
			Input.Clear();
			Time.frameCount++;
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
			for (int i = 0; i < frames; i++) Frame();
		}

		// A tap: Fire1 held and down, mouse button 0 down, held and up, not over UI; runs that frame.
		public static void Tap()
		{
			bool over = PointerOverUI;
			PointerOverUI = false;
			Input.s_Button = Input.s_ButtonDown = Input.s_ButtonUp = true;
			Input.s_Mouse = Input.s_MouseDown = Input.s_MouseUp = true;
			try { Frame(); }
			finally { PointerOverUI = over; }
		}

		// A click on a UI object: Fire1 held and mouse button up over UI; the target's IPointerClickHandlers are
		// called at the start of the frame's update pass. False (and no frame) if the target is gone or inactive.
		public static bool Click(GameObject target)
		{
			if (target == null || !target.activeInHierarchy) return false;
			bool over = PointerOverUI;
			PointerOverUI = true;
			Input.s_Button = true;
			Input.s_MouseUp = true;
			s_ClickTarget = target;
			try { Frame(); }
			finally { PointerOverUI = over; s_ClickTarget = null; }
			return true;
		}

		static void DeliverClick()
		{
			GameObject target = s_ClickTarget;
			s_ClickTarget = null;
			if (target == null || !target.activeInHierarchy) return;
			var data = new PointerEventData(EventSystem.current) { position = Input.mousePosition, pointerPress = target };
			foreach (Component c in target.m_Components.ToArray())
			{
				if (!(c is IPointerClickHandler h) || c.m_Destroyed || (c is Behaviour b && !b.isActiveAndEnabled)) continue;
				try { h.OnPointerClick(data); }
				catch (Exception e) { Debug.LogException(e); }
			}
		}

		// For tests: everything destroyed at once (no messages), time, input, prefs and URLs back to the start.
		public static void Reset(int? seed = null)
		{
			foreach (Component c in s_Components) Kill(c);
			foreach (GameObject go in s_Objects) go.m_Destroyed = true;
			s_Objects.Clear();
			s_Components.Clear();
			s_Destroys.Clear();
			s_LoadOps.Clear();
			s_Screenshots.Clear();
			s_PendingScene = null;
			s_ClickTarget = null;
			s_FixedAcc = 0;
			s_InFixed = s_Loading = false;
			Time.s_Time = Time.s_Unscaled = Time.s_LevelLoad = 0;
			Time.s_Delta = Time.s_UnscaledDelta = 0;
			Time.timeScale = 1f;
			Time.fixedDeltaTime = 0.02f;
			Time.frameCount = 0;
			Input.Clear();
			Input.mousePosition = Vector3.zero;
			PointerOverUI = false;
			Application.s_LoadedLevelName = "";
			Application.openedURLs.Clear();
			PlayerPrefs.s_Loaded = false;
			Physics2D.Reset();
			AudioListener.pause = false;
			AudioListener.volume = 1f;
			if (seed.HasValue) Random.InitState(seed.Value);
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
		// hierarchy, OnEnable/OnDisable when active+enabled changes; coroutines stop when the object goes inactive.
		internal static void Sync(Component c)
		{
			if (c.m_Destroyed || s_Loading) return;
			bool active = c.m_GameObject.activeInHierarchy;
			if (active && !c.m_Awoken)
			{
				c.m_Awoken = true;
				c.EngineAwake();
				if (c is MonoBehaviour a) Message(a, "Awake");
				if (c.m_Destroyed) return;
				active = c.m_GameObject.activeInHierarchy;
			}
			bool on = active && (!(c is Behaviour b) || b.enabled);
			if (on != c.m_On)
			{
				c.m_On = on;
				c.EngineEnable(on);
				if (c is MonoBehaviour m) Message(m, on ? "OnEnable" : "OnDisable");
			}
			if (!active && c is MonoBehaviour mb) mb.StopAllCoroutines();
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
				if (mb.m_On && !mb.m_Started && !mb.m_Destroyed) { mb.m_Started = true; Message(mb, "Start"); }
		}

		static MonoBehaviour[] Behaviours() => s_Components.OfType<MonoBehaviour>().ToArray();

		// Destroys at once; with messages, OnDisable and OnDestroy as Unity sends them.
		internal static void DestroyNow(Object obj, bool messages)
		{
			if (obj is null || obj.m_Destroyed) return;
			if (obj is GameObject go)
			{
				DestroyTree(go, messages);
				go.m_Transform.m_Parent?.m_Children.Remove(go.m_Transform);
			}
			else if (obj is Transform) Debug.LogError("Destroying the transform component is not allowed.");
			else if (obj is Component c)
			{
				DestroyComponent(c, messages);
				c.m_GameObject.m_Components.Remove(c);
			}
			else obj.m_Destroyed = true;
		}

		static void DestroyTree(GameObject go, bool messages)
		{
			foreach (Component c in go.m_Components.ToArray()) DestroyComponent(c, messages);
			foreach (Transform t in go.m_Transform.m_Children.ToArray()) DestroyTree(t.gameObject, messages);
			go.m_Destroyed = true;
			s_Objects.Remove(go);
		}

		static void DestroyComponent(Component c, bool messages)
		{
			if (c.m_Destroyed) return;
			if (messages && c.m_On)
			{
				c.m_On = false;
				c.EngineEnable(false);
				if (c is MonoBehaviour m) Message(m, "OnDisable");
			}
			if (messages && c.m_Awoken && c is MonoBehaviour mb) Message(mb, "OnDestroy");
			Kill(c);
			s_Components.Remove(c);
		}

		static void Kill(Component c)
		{
			c.m_Destroyed = true;
			if (c is MonoBehaviour mb) { mb.StopAllCoroutines(); mb.m_Invokes.Clear(); }
		}

		// ---- Coroutines and Invoke ----
		static bool Ready(Coroutine co)
		{
			if (co.m_WaitFor is Coroutine w) return w.m_Done;
			if (co.m_WaitFor is AsyncOperation op) return op.isDone;
			return Time.frameCount >= co.m_Frame && Time.s_Time >= co.m_Until - 1e-5;
		}

		// Runs a coroutine to its next yield and records what it waits for.
		internal static void Step(Coroutine co)
		{
			co.m_WaitFor = null;
			co.m_EndOfFrame = false;
			co.m_Until = 0;
			while (!co.m_Done)
			{
				IEnumerator e = co.m_Stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); co.Stop(); return; }
				if (co.m_Done) return;
				if (!more)
				{
					co.m_Stack.Pop();
					if (co.m_Stack.Count == 0) { co.Stop(); return; }
					continue;
				}
				object y = e.Current;
				co.m_Frame = Time.frameCount + 1;
				if (y is IEnumerator inner) { co.m_Stack.Push(inner); continue; }
				if (y is WaitForSeconds ws) co.m_Until = Time.s_Time + ws.m_Seconds;
				else if (y is WaitForEndOfFrame) co.m_EndOfFrame = true;
				else if (y is Coroutine || y is AsyncOperation) co.m_WaitFor = y;
				return;
			}
		}

		static void RunInvokes(MonoBehaviour mb)
		{
			if (mb.m_Destroyed || mb.m_Invokes.Count == 0 || !mb.m_GameObject.activeInHierarchy) return;
			foreach (MonoBehaviour.Invocation inv in mb.m_Invokes.ToArray())
			{
				while (!mb.m_Destroyed && mb.m_Invokes.Contains(inv) && inv.due <= Time.s_Time + 1e-5)
				{
					if (inv.repeat > 0f) inv.due += inv.repeat;
					else mb.m_Invokes.Remove(inv);
					Call(mb, inv.method, null);
				}
			}
		}

		// ---- Messages by name (any access level, anywhere in the class hierarchy), cached per type ----
		static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();

		static MethodInfo FindMethod(Type type, string name)
		{
			if (s_Methods.TryGetValue((type, name), out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition);
			return s_Methods[(type, name)] = m;
		}

		static void Message(MonoBehaviour mb, string name) => Call(mb, name, null);

		// Calls the method if the object has it (a returned IEnumerator is started as a coroutine); true if found.
		internal static bool Call(MonoBehaviour target, string method, object arg)
		{
			if (!Invoke(target, method, arg, out object result)) return false;
			if (result is IEnumerator e && !target.m_Destroyed) target.StartCoroutine(e);
			return true;
		}

		internal static object Invoke(MonoBehaviour target, string method, object arg)
		{
			Invoke(target, method, arg, out object result);
			return result;
		}

		static bool Invoke(MonoBehaviour target, string method, object arg, out object result)
		{
			result = null;
			MethodInfo m = FindMethod(target.GetType(), method);
			if (m == null) return false;
			object[] args = null;
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				if (arg != null && !pt.IsInstanceOfType(arg) && arg is IConvertible && (pt.IsPrimitive || pt.IsEnum))
					arg = pt.IsEnum ? Enum.ToObject(pt, arg) : Convert.ChangeType(arg, pt);
				args = new[] { arg ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
			}
			try { result = m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			return true;
		}

		// Sends a message to every MonoBehaviour of the object (as collisions, triggers and animation events do).
		internal static void Send(GameObject go, string method, object arg)
		{
			foreach (Component c in go.m_Components.ToArray())
				if (c is MonoBehaviour mb && !mb.m_Destroyed) Call(mb, method, arg);
		}

		const string BlankPng = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4//8/AAX+Av4N70a4AAAAAElFTkSuQmCC";
	}

	public static class Time
	{
		internal static double s_Time, s_Unscaled, s_LevelLoad;
		internal static float s_Delta, s_UnscaledDelta;
		public static float deltaTime => Engine.s_InFixed ? fixedDeltaTime : s_Delta;
		public static float unscaledDeltaTime => s_UnscaledDelta;
		public static float time => (float)s_Time;
		public static float unscaledTime => (float)s_Unscaled;
		public static float realtimeSinceStartup => (float)s_Unscaled;
		public static float timeSinceLevelLoad => (float)(s_Time - s_LevelLoad);
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; internal set; }
	}

	// Input as the host feeds it (Engine.Tap / Engine.Click): "Fire1" and mouse button 0.
	public static class Input
	{
		internal static bool s_Button, s_ButtonDown, s_ButtonUp, s_Mouse, s_MouseDown, s_MouseUp;
		public static Vector3 mousePosition { get; set; }
		public static bool GetButton(string buttonName) => buttonName == "Fire1" && s_Button;
		public static bool GetButtonDown(string buttonName) => buttonName == "Fire1" && s_ButtonDown;
		public static bool GetButtonUp(string buttonName) => buttonName == "Fire1" && s_ButtonUp;
		public static bool GetMouseButton(int button) => button == 0 && s_Mouse;
		public static bool GetMouseButtonDown(int button) => button == 0 && s_MouseDown;
		public static bool GetMouseButtonUp(int button) => button == 0 && s_MouseUp;
		internal static void Clear() => s_Button = s_ButtonDown = s_ButtonUp = s_Mouse = s_MouseDown = s_MouseUp = false;
	}

	// The host may set the screen size.
	public static class Screen
	{
		public static int width { get; set; } = 640;
		public static int height { get; set; } = 1136;
		public static float dpi { get; set; } = 326f;
	}
}
