// Stand-ins for UnityEngine.Component, Behaviour, MonoBehaviour, Camera and Collider.
// Lifecycle methods (Awake, Start, Update, OnDestroy, OnApplicationPause) are not declared here:
// EngineHost finds them by name on the game's classes.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal bool awoken, started;

		public Component()
		{
			gameObject = EngineHost.owner;
		}

		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject?.transform;

		public override string name
		{
			get => gameObject?.name;
			set => gameObject.name = value;
		}

		// Obsolete in Unity.
		public Collider collider => GetComponent(typeof(Collider)) as Collider;

		public Component GetComponent(Type type) => gameObject.GetComponent(type);

		public Component GetComponent(string type) => gameObject.GetComponent(type);

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public Component GetComponentInChildren(Type type) => gameObject.GetComponentInChildren(type);

		public void SendMessage(string methodName) => gameObject.SendMessage(methodName);

		public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) => Debug.Log(message);
	}

	public class Camera : Behaviour
	{
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}
}
