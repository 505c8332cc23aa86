// Replacement for the UnityScript runtime helpers the scripts call (UnityScript.Lang.Array,
// UnityBuiltins): working code, written from their callers.
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace UnityScript.Lang
{
	/// <summary>A growable list of objects.</summary>
	public class Array
	{
		List<object> items = new List<object>();

		public Array(params object[] values) { items.AddRange(values); }

		public static implicit operator Array(System.Array values)
		{
			Array array = new Array();
			foreach (object value in values) array.items.Add(value);
			return array;
		}

		public int length { get { return items.Count; } }

		/// <summary>Setting past the end grows the list, filling with null; reading past it throws.</summary>
		public object this[int index]
		{
			get { return items[index]; }
			set
			{
				while (index >= items.Count) items.Add(null);
				items[index] = value;
			}
		}

		public int push(object value)
		{
			items.Add(value);
			return items.Count;
		}

		public int Push(object value) { return push(value); }

		public object pop()
		{
			object last = items[items.Count - 1];
			items.RemoveAt(items.Count - 1);
			return last;
		}

		public void reverse() { items.Reverse(); }
	}

	public static class UnityBuiltins
	{
		/// <summary>The leading integer of the text, 0 where it has none.</summary>
		public static int parseInt(string text)
		{
			Match m = Regex.Match(text, @"^\s*[-+]?\d+");
			return m.Success ? int.Parse(m.Value, NumberStyles.Integer, CultureInfo.InvariantCulture) : 0;
		}

		/// <summary>The leading number of the text in the invariant culture, 0 where it has none.</summary>
		public static float parseFloat(string text)
		{
			Match m = Regex.Match(text, @"^\s*[-+]?(\d+\.?\d*|\.\d+)([eE][-+]?\d+)?");
			return m.Success ? float.Parse(m.Value, NumberStyles.Float, CultureInfo.InvariantCulture) : 0;
		}
	}
}
