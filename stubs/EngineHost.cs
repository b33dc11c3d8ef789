// The Unity player's part, for the host and tests: scenes, the frame loop, input and pause.
// Lifecycle methods are found by reflection on the game's classes (public or not, any base).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class EngineHost
	{
		public const float Step = 1f / 60f;
		public static Action<string> SceneBuilder;
		public static bool QuitRequested;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<Action> nextFrame = new List<Action>();
		internal static string pendingLevel;
		internal static GameObject owner;	// the object a component being constructed belongs to
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		// Live scene objects (children included, prefabs not), in creation order.

		// Immediately: destroys every object not kept by DontDestroyOnLoad, then builds the scene.
		public static void LoadScene(string name)
		{
			ProcessDestroys();
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.persistent)
					Object.DestroyNow(go);
			Application.loadedLevelName = name;
			SceneBuilder?.Invoke(name);
		}

		// One frame of 1/60 s: Start for components not started yet, Update for all, then the end of
		// the frame (destroys, a requested LoadLevel, per-frame input cleared).
		public static void Frame()
		{
			Time.frameCount++;
			Time.unscaledDeltaTime = Step;
			Time.deltaTime = Step * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += Step;
			Action[] later = nextFrame.ToArray();
			nextFrame.Clear();
			foreach (Action a in later)
				a();
			var list = new List<Component>();
			foreach (GameObject go in objects.ToArray())
				list.AddRange(go.components);
			foreach (Component c in list)
				if (Runs(c) && !c.started)
				{
					c.started = true;
					Call(c, "Start");
				}
			foreach (Component c in list)
				if (Runs(c) && c.started)
					Call(c, "Update");
			ProcessDestroys();
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadScene(level);
			}
			Input.keys.Clear();
			for (int i = Input.list.Count - 1; i >= 0; i--)
			{
				Touch t = Input.list[i];
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
					Input.list.RemoveAt(i);
				else
				{
					t.phase = TouchPhase.Stationary;
					t.deltaPosition = Vector2.zero;
					Input.list[i] = t;
				}
			}
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++)
				Frame();
		}

		static bool Runs(Component c) => c is Behaviour b && b.enabled && c.awoken && !c.destroyed && !c.dying
			&& !c.gameObject.dying && c.gameObject.live && c.gameObject.activeInHierarchy;

		static void ProcessDestroys()
		{
			while (pendingDestroy.Count > 0)
			{
				Object[] now = pendingDestroy.ToArray();
				pendingDestroy.Clear();
				foreach (Object o in now)
					Object.DestroyNow(o);
			}
		}

		// Sets or moves a finger for the next frame (screen pixels, origin bottom left).
		public static void Touch(int finger, Vector2 pos, TouchPhase phase)
		{
			int i = Input.list.FindIndex(t => t.fingerId == finger);
			var touch = new Touch { fingerId = finger, position = pos, phase = phase };
			if (i >= 0 && phase == TouchPhase.Moved)
				touch.deltaPosition = pos - Input.list[i].position;
			if (i >= 0)
				Input.list[i] = touch;
			else
				Input.list.Add(touch);
		}

		// Down for the next frame only.
		public static void PressKey(KeyCode key) => Input.keys.Add(key);

		public static void Pause(bool paused)
		{
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c.awoken && !c.destroyed)
							Call(c, "OnApplicationPause", paused);
		}

		// Destroys everything (DontDestroyOnLoad too, OnDestroy called), builds nothing, and puts
		// time, input, screen and the plugin stand-ins back to their start.
		public static void Reset()
		{
			pendingLevel = null;
			nextFrame.Clear();
			ProcessDestroys();
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null)
					Object.DestroyNow(go);
			objects.Clear();
			pendingDestroy.Clear();
			Time.time = Time.deltaTime = Time.unscaledDeltaTime = Time.realtimeSinceStartup = 0f;
			Time.frameCount = 0;
			Time.timeScale = 1f;
			Input.list.Clear();
			Input.keys.Clear();
			Screen.SetResolution(800, 480, true);
			Application.loadedLevelName = "";
			RenderSettings.ambientLight = new Color(0.2f, 0.2f, 0.2f);
			Random.seed = 0;
			PlayerPrefs.Unload();
			QuitRequested = false;
			global::AlertViewPlugin.Close();
			global::MMEgamePlugin.TestAnswer = global::MMEgamePlugin.RESULT.FAIL;
		}

		internal static void Call(Component c, string name, params object[] args)
		{
			Type type = c.GetType();
			if (!methods.TryGetValue((type, name), out MethodInfo m))
			{
				Type[] ps = name == "OnApplicationPause" ? new[] { typeof(bool) } : Type.EmptyTypes;
				for (Type t = type; m == null && t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
					m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, ps, null);
				methods[(type, name)] = m;
			}
			if (m != null)
				Invoke(m, c, args);
		}

		// Exceptions thrown by the game's method come out as themselves.
		internal static void Invoke(MethodInfo m, object target, object[] args)
		{
			try
			{
				m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Rethrow(e);
			}
		}

		internal static void Rethrow(TargetInvocationException e) => ExceptionDispatchInfo.Capture(e.InnerException ?? e).Throw();
	}
}
