// Stand-in for the UnityScript runtime's Array (UnityScript.Lang), which a script converted from UnityScript uses.
using System.Collections.Generic;

namespace UnityScript.Lang
{
	/// <summary>Grows when an index at or past its length is set.</summary>
	public class Array
	{
		List<object> items = new List<object>();

		public int length
		{
			get => items.Count;
			set
			{
				while (items.Count < value)
					items.Add(null);
				items.RemoveRange(value, items.Count - value);
			}
		}

		public object this[int index]
		{
			get => items[index];
			set
			{
				if (index >= length)
					length = index + 1;
				items[index] = value;
			}
		}
	}
}
