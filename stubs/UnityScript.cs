// Stand-ins for the UnityScript runtime (UnityScript.Lang) and the Boo runtime (Boo.Lang.Runtime)
// that the game's converted scripts call; neither is served by a package registry.
using System.Collections.Generic;
using System.Globalization;

namespace UnityScript.Lang
{
	/// <summary>UnityScript's growable list of objects.</summary>
	public class Array
	{
		readonly List<object> items = new List<object>();

		public int length => items.Count;

		/// <summary>Setting past the end grows the array with nulls.</summary>
		public object this[int index]
		{
			get => items[index];
			set
			{
				while (items.Count <= index) items.Add(null);
				items[index] = value;
			}
		}

		public void Push(object value) => items.Add(value);

		public void RemoveAt(int index) => items.RemoveAt(index);

		/// <summary>A new array: these elements, then the other's.</summary>
		public Array Concat(Array other)
		{
			Array joined = new Array();
			joined.items.AddRange(items);
			joined.items.AddRange(other.items);
			return joined;
		}

		public static implicit operator Array(System.Array source)
		{
			Array copy = new Array();
			foreach (object item in source) copy.items.Add(item);
			return copy;
		}
	}

	public static class UnityBuiltins
	{
		public static float parseFloat(string value) => float.Parse(value, CultureInfo.InvariantCulture);
		public static float parseFloat(int value) => value;
		public static int parseInt(string value) => int.Parse(value, CultureInfo.InvariantCulture);
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>As ==, where a destroyed engine object equals null.</summary>
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs is UnityEngine.Object || rhs is UnityEngine.Object) return (UnityEngine.Object)lhs == (UnityEngine.Object)rhs;
			return Equals(lhs, rhs);
		}

		public static object Coerce(object value, System.Type toType) => value == null || toType.IsInstanceOfType(value) ? value : System.Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
	}
}
