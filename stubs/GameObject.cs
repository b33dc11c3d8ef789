// Stand-in for UnityEngine.GameObject: components, activity, Find and SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool live;	// in the scene (a Resources prefab is not)
		internal bool persistent;	// DontDestroyOnLoad
		bool self = true;
		public Transform transform { get; }

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool live)
		{
			this.name = name;
			this.live = live;
			transform = (Transform)Attach(typeof(Transform), false);
			if (live)
				EngineHost.objects.Add(this);
		}

		public static GameObject Find(string name)
		{
			// Matches exact names only; Unity's Find also accepts a path such as parent/child.
			foreach (GameObject go in EngineHost.objects)
				if (go.name == name && go.activeInHierarchy && !go.destroyed)
					return go;
			return null;
		}

		public bool activeSelf
		{
			get => self;
			internal set => self = value;
		}

		public bool activeInHierarchy => self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		// Obsolete in Unity.
		public bool active
		{
			get => activeInHierarchy;
			set => SetActive(value);
		}

		public void SetActive(bool value)
		{
			// No OnEnable or OnDisable is called, as Unity would; only Awake runs, for components
			// that have not woken yet.
			self = value;
			WakeTree();
		}

		// Obsolete in Unity.
		public void SetActiveRecursively(bool state)
		{
			self = state;
			foreach (Transform child in transform.children)
				child.gameObject.SetActiveRecursively(state);
			WakeTree();
		}

		// Awake for the components that have not woken, once their object is active in the scene.
		internal void WakeTree()
		{
			if (!live || destroyed || !activeInHierarchy)
				return;
			foreach (Component c in components.ToArray())
				Wake(c);
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.WakeTree();
		}

		static void Wake(Component c)
		{
			if (c.awoken || c.destroyed)
				return;
			c.awoken = true;
			EngineHost.Call(c, "Awake");
		}

		internal Component Attach(Type type, bool wake)
		{
			EngineHost.owner = this;
			Component c;
			try
			{
				c = (Component)Activator.CreateInstance(type, true);
			}
			catch (TargetInvocationException e)
			{
				EngineHost.Rethrow(e);
				throw;
			}
			finally
			{
				EngineHost.owner = null;
			}
			c.gameObject = this;
			components.Add(c);
			if (wake && live && activeInHierarchy)
				Wake(c);
			return c;
		}

		public Component AddComponent(Type componentType) => Attach(componentType, true);

		public Component AddComponent(string className)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.IsDynamic ? null : a.GetType(className) ?? a.GetType("UnityEngine." + className);
				if (t != null && typeof(Component).IsAssignableFrom(t))
					return AddComponent(t);
			}
			Debug.LogError("AddComponent: no component class named " + className);
			return null;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed)
					return c;
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				if (c.GetType().Name == type && !c.destroyed)
					return c;
			return null;
		}

		public T GetComponent<T>() => GetComponent(typeof(T)) is T t ? t : default;

		// Depth first over the object and its children that are active.
		public Component GetComponentInChildren(Type type)
		{
			if (!activeInHierarchy)
				return null;
			Component c = GetComponent(type);
			foreach (Transform child in transform.children)
				c = c ?? child.gameObject.GetComponentInChildren(type);
			return c;
		}

		public void SendMessage(string methodName) => Send(methodName, false, null);

		public void SendMessage(string methodName, object value) => Send(methodName, true, value);

		// Calls the method on every component that has it (0 or 1 parameter, public or not).
		// A string argument is converted when the parameter is a number or bool.
		void Send(string methodName, bool hasArg, object value)
		{
			bool received = false;
			if (activeInHierarchy && !destroyed)
				foreach (Component c in components.ToArray())
				{
					MethodInfo m0 = null, m1 = null;
					object arg = null;
					for (Type t = c.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
						foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						{
							if (m.Name != methodName)
								continue;
							ParameterInfo[] ps = m.GetParameters();
							if (ps.Length == 0)
								m0 = m0 ?? m;
							else if (ps.Length == 1 && m1 == null && Fit(ps[0].ParameterType, hasArg, value, out arg))
								m1 = m;
						}
					MethodInfo call = hasArg ? m1 ?? m0 : m0 ?? m1;
					if (call == null)
						continue;
					received = true;
					EngineHost.Invoke(call, c, call.GetParameters().Length == 0 ? null : new[] { arg });
				}
			if (!received)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		static bool Fit(Type p, bool hasArg, object value, out object arg)
		{
			arg = null;
			if (!hasArg || value == null)
			{
				arg = p.IsValueType ? Activator.CreateInstance(p) : null;
				return true;
			}
			if (p.IsInstanceOfType(value))
			{
				arg = value;
				return true;
			}
			try
			{
				arg = p.IsEnum ? Enum.Parse(p, value.ToString()) : Convert.ChangeType(value, p, System.Globalization.CultureInfo.InvariantCulture);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
	}
}
