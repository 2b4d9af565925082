// Stand-in for the Unity engine (not Unity's code): the player loop (scene objects, Awake, Start,
// FixedUpdate, Update, destruction, scene loads) with time, input, application and log.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		static List<GameObject> scene = new List<GameObject>();
		static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
		static bool loading;
		static float fixedTime;
		internal static string pendingScene;

		/// <summary>Builds the named scene's objects, Inspector fields and prefabs; set by the player.</summary>
		public static Action<string> SceneBuilder;
		/// <summary>Called on the last frame of a scene, just before it is left; the player keeps that screen.</summary>
		public static Action SceneLeaving;
		public static string SceneName;
		public static bool QuitRequested;

		public static void Reset()
		{
			scene.Clear(); behaviours.Clear(); doomed.Clear();
			Time.time = 0; fixedTime = 0; Time.fixedDeltaTime = 0.02f; Time.frameCount = 0;
			pendingScene = null; QuitRequested = false; Input.Clear();
		}

		internal static void Register(GameObject go) { if (!scene.Contains(go)) scene.Add(go); }
		internal static void Add(Component c)
		{
			var mb = c as MonoBehaviour;
			if (mb == null) return;
			behaviours.Add(mb);
			if (!loading) Wake(mb);
		}
		internal static void Wake(MonoBehaviour mb)
		{
			if (mb == null || mb.awoken || mb.destroyed || !mb.gameObject.activeInHierarchy) return;
			mb.awoken = true;
			Call(mb, "Awake");
		}

		/// <summary>Objects made inside build() form a scene: their Awake runs once all of them and their fields are set.</summary>
		public static void LoadScene(string name, Action build)
		{
			SceneName = name;
			loading = true;
			try { build(); }
			finally { loading = false; }
			foreach (var mb in behaviours.ToList()) Wake(mb);
		}

		/// <summary>An object built by the player outside the scene: a prefab, found by nobody and never run.</summary>
		public static GameObject MakePrefab(Func<GameObject> build)
		{
			bool was = loading;
			loading = true;
			GameObject go;
			try { go = build(); }
			finally { loading = was; }
			foreach (var g in go.SelfAndDescendants())
			{
				g.isPrefab = true;
				scene.Remove(g);
				behaviours.RemoveAll(b => b.gameObject == g);
			}
			return go;
		}

		internal static IEnumerable<GameObject> Live() { return scene.Where(g => !g.destroyed && g.activeInHierarchy); }
		public static IEnumerable<GameObject> Objects() { return Live().ToList(); }

		internal static Type FindType(string name)
		{
			return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null);
		}

		internal static MethodInfo[] Methods(Type type, string name)
		{
			MethodInfo[] found;
			string key = type.FullName + ":" + name;
			if (!methods.TryGetValue(key, out found))
			{
				var list = new List<MethodInfo>();
				for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name));
				methods[key] = found = list.ToArray();
			}
			return found;
		}

		static void Call(MonoBehaviour mb, string name)
		{
			var m = Methods(mb.GetType(), name).FirstOrDefault(x => x.GetParameters().Length == 0);
			if (m != null) Invoke(m, mb, null);
		}

		/// <summary>Calls a script's method; what it throws comes out as itself, as from a direct call.</summary>
		internal static void Invoke(MethodInfo m, object target, object[] args)
		{
			try { m.Invoke(target, args); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		}

		static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy && !mb.gameObject.destroyed; }

		/// <summary>One frame of 1/60 s: Start where due, FixedUpdate by the fixed step, Update, then destruction and scene loads.</summary>
		public static void Frame()
		{
			Time.deltaTime = 1f / 60f;
			Time.time += Time.deltaTime;
			Time.frameCount++;
			for (int i = 0; i < behaviours.Count; i++)
			{
				var mb = behaviours[i];
				if (!mb.started && Runs(mb)) { Wake(mb); mb.started = true; Call(mb, "Start"); }
			}
			var ready = behaviours.Where(b => b.started).ToList();
			while (fixedTime + Time.fixedDeltaTime <= Time.time + 1e-6f)
			{
				fixedTime += Time.fixedDeltaTime;
				foreach (var mb in ready) if (Runs(mb)) Call(mb, "FixedUpdate");
			}
			foreach (var mb in ready) if (Runs(mb)) Call(mb, "Update");
			EndOfFrame();
			Input.NextFrame();
		}

		internal static void ScheduleDestroy(Object obj, float when) { doomed.Add(new KeyValuePair<Object, float>(obj, when)); }

		static void EndOfFrame()
		{
			var due = doomed.Where(d => d.Value <= Time.time + 1e-6f).ToList();
			doomed.RemoveAll(d => due.Contains(d));
			foreach (var d in due) Kill(d.Key);
			if (pendingScene != null)
			{
				string name = pendingScene;
				pendingScene = null;
				if (SceneLeaving != null) SceneLeaving();
				foreach (var go in scene.ToList()) if (!go.persistent) Kill(go);
				doomed.Clear();
				SceneBuilder(name);
			}
		}

		static void Kill(Object obj)
		{
			if (obj.destroyed) return;
			var go = obj as GameObject;
			if (ReferenceEquals(go, null))
			{
				var c = (Component)obj;
				c.destroyed = true;
				behaviours.Remove(c as MonoBehaviour);
				return;
			}
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			foreach (var g in go.SelfAndDescendants().ToList())
			{
				g.destroyed = true;
				scene.Remove(g);
				foreach (var c in g.components) { c.destroyed = true; behaviours.Remove(c as MonoBehaviour); }
			}
		}

		/// <summary>The app goes to the background: every script hears OnApplicationPause(true).</summary>
		public static void Pause()
		{
			foreach (var mb in behaviours.ToList())
				if (!mb.destroyed) mb.gameObject.SendMessage("OnApplicationPause", true, SendMessageOptions.DontRequireReceiver);
		}
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime = 1f / 60f;
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1;
		public static int frameCount;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
		public Vector2 deltaPosition;
	}

	/// <summary>Input as the player sets it: screen pixels with the origin bottom left.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		static Vector3 lastMouse;
		static bool[] held = new bool[3], down = new bool[3], up = new bool[3];
		static List<Touch> touches = new List<Touch>();

		public static bool GetMouseButton(int b) { return held[b]; }
		public static bool GetMouseButtonDown(int b) { return down[b]; }
		public static bool GetMouseButtonUp(int b) { return up[b]; }
		/// <summary>The mouse's move this frame in pixels times 0.1, the axes' usual sensitivity.</summary>
		public static float GetAxis(string axis)
		{
			if (axis == "Mouse X") return (mousePosition.x - lastMouse.x) * 0.1f;
			if (axis == "Mouse Y") return (mousePosition.y - lastMouse.y) * 0.1f;
			return 0;
		}
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int i) { return touches[i]; }

		public static void Press(float x, float y) { lastMouse = mousePosition = new Vector3(x, y, 0); held[0] = down[0] = true; }
		public static void Move(float x, float y) { mousePosition = new Vector3(x, y, 0); }
		public static void Release() { held[0] = false; up[0] = true; }
		public static void Touches(int n)
		{
			touches.Clear();
			for (int i = 0; i < n; i++) touches.Add(new Touch { phase = TouchPhase.Began, position = new Vector2(100 + 50 * i, 100) });
		}
		internal static void NextFrame()
		{
			down[0] = up[0] = false;
			lastMouse = mousePosition;
			touches.Clear();
		}
		internal static void Clear() { NextFrame(); held[0] = false; mousePosition = lastMouse = Vector3.zero; }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static int targetFrameRate;
		/// <summary>The data folder, from the setting GAME_DATA_PATH (the working folder when unset).</summary>
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH") ?? "savedata";
				System.IO.Directory.CreateDirectory(path);
				return path;
			}
		}
		public static bool isEditor { get { return false; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.NotReachable; } }
		public static void LoadLevel(string name) { PlayerLoop.pendingScene = name; }
		public static void Quit() { PlayerLoop.QuitRequested = true; Debug.Log("Application.Quit"); }
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	public static class Debug
	{
		/// <summary>Where log lines go; the player prints them, tests read them.</summary>
		public static Action<string> Sink = s => Console.WriteLine(s);
		public static void Log(object message) { Sink(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Sink("ERROR: " + message); }
		public static void Break() { }
	}
}
