// Stand-in for UnityEngine.Object: names, Unity's "fake null", Instantiate, Destroy, DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objName = "";
		internal bool destroyed;	// really gone: compares == null from now on
		internal bool dying;	// Destroy asked, done at the end of the frame

		public virtual string name
		{
			get => objName;
			set => objName = value;
		}

		static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		public static implicit operator bool(Object o) => !IsNull(o);

		public override bool Equals(object o) => o is Object u ? this == u : o == null && destroyed;

		public override int GetHashCode() => base.GetHashCode();

		public override string ToString() => name + " (" + GetType().FullName + ")";

		public static Object Instantiate(Object original)
		{
			if (IsNull(original))
				throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is GameObject go)
				return CloneTree(go, null);
			if (original is Component c)
				return ((GameObject)CloneTree(c.gameObject, null)).GetComponent(c.GetType());
			// A shallow copy: reference fields still point at the original's data, while Unity
			// copies an asset's serialized data.
			Object o = (Object)original.MemberwiseClone();
			o.dying = false;
			o.name = original.name + "(Clone)";
			return o;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// The rotation is ignored here; Unity gives the copy that rotation too.
			Object o = Instantiate(original);
			GameObject go = o as GameObject ?? (o as Component)?.gameObject;
			if (go != null)
				go.transform.position = position;
			return o;
		}

		// A live copy of a GameObject and its children: each component is built new (its
		// constructor runs) and gets the fields Unity serializes (public or [SerializeField]);
		// arrays and lists are copied, references into the copied tree point at the copies.
		// Then Awake runs on the copy.
		static GameObject CloneTree(GameObject src, string name)
		{
			var map = new Dictionary<Object, Object>();
			GameObject root = CopyObject(src, map);
			foreach (var pair in map)
				if (pair.Value is Component c && !(c is Transform))
					CopyFields((Component)pair.Key, c, map);
			root.name = src.name + "(Clone)";
			root.WakeTree();
			return root;
		}

		static GameObject CopyObject(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name);
			go.activeSelf = src.activeSelf;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localScale = src.transform.localScale;
			go.transform.rotation = src.transform.rotation;
			foreach (Component c in src.components)
				if (!(c is Transform))
					map[c] = go.Attach(c.GetType(), false);
			foreach (Transform child in src.transform.children)
				CopyObject(child.gameObject, map).transform.SetParentRaw(go.transform);
			return go;
		}

		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField))))
						continue;
					object v = f.GetValue(src);
					if (v is Object o && map.TryGetValue(o, out Object copy))
						v = copy;
					else if (v is System.Array a)
						v = a.Clone();
					else if (v is IList l && v.GetType().IsGenericType)
						v = Activator.CreateInstance(v.GetType(), l);
					f.SetValue(dst, v);
				}
		}

		public static void Destroy(Object obj)
		{
			if (!IsNull(obj) && !obj.dying)
			{
				obj.dying = true;
				EngineHost.pendingDestroy.Add(obj);
			}
		}

		// Obsolete in Unity.
		public static void DestroyObject(Object obj) => Destroy(obj);

		public static void DontDestroyOnLoad(Object target)
		{
			Transform t = (target as GameObject)?.transform ?? (target as Component)?.transform;
			if (t == null)
				return;
			// Marks the root of the tree; Unity only accepts root objects and warns otherwise.
			while (t.parent != null)
				t = t.parent;
			t.gameObject.persistent = true;
		}

		// Immediate destruction: OnDestroy (for components that woke), then fake null.
		internal static void DestroyNow(Object obj)
		{
			if (IsNull(obj))
				return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray())
					DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray())
					if (c.awoken)
						EngineHost.Call(c, "OnDestroy");
				foreach (Component c in go.components)
					c.destroyed = true;
				go.transform.SetParentRaw(null);
				EngineHost.objects.Remove(go);
			}
			else if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not allowed.");
				return;
			}
			else if (obj is Component c)
			{
				if (c.awoken)
					EngineHost.Call(c, "OnDestroy");
				c.gameObject.components.Remove(c);
			}
			obj.destroyed = true;
		}
	}
}
