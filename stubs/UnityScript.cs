// Stand-ins for the UnityScript/Boo runtime: UnityScript.Lang.Array, UnityBuiltins, Boo.Lang.DuckTyped.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace UnityScript.Lang
{
	public class Array : IEnumerable
	{
		readonly List<object> items = new List<object>();

		public object this[int index]
		{
			get => items[index];
			set => items[index] = value;
		}

		public int length => items.Count;

		public void Add(object value) => items.Add(value);

		public IEnumerator GetEnumerator() => items.GetEnumerator();
	}

	public static class UnityBuiltins
	{
		public static int parseInt(float value) => (int)value;	// toward zero
		public static int parseInt(string value) => int.Parse(value, CultureInfo.InvariantCulture);
	}
}

namespace Boo.Lang
{
	[System.AttributeUsage(System.AttributeTargets.All)]
	public sealed class DuckTypedAttribute : System.Attribute
	{
	}
}
