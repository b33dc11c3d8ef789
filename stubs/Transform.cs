// Stand-in for UnityEngine.Transform: parent and children, positions (translation only) and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform up;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		// Setting the parent keeps the world position, as Unity does.
		public Transform parent
		{
			get => up;
			set
			{
				Vector3 p = position;
				SetParentRaw(value);
				position = p;
				gameObject.WakeTree();
			}
		}

		internal void SetParentRaw(Transform value)
		{
			up?.children.Remove(this);
			up = value;
			value?.children.Add(this);
		}

		public Vector3 position
		{
			get => up == null ? localPosition : up.position + localPosition;
			set => localPosition = up == null ? value : value - up.position;
		}

		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
	}
}
