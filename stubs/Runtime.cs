// Stand-in for the UnityScript runtime (Boo.Lang.Runtime, UnityScript.Lang) that scripts converted from UnityScript call; done with reflection.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static void SetProperty(object target, string name, object value)
		{
			var property = target.GetType().GetProperty(name);
			if (property != null)
				property.SetValue(target, Coerce(value, property.PropertyType));
			else
			{
				var field = target.GetType().GetField(name);
				field.SetValue(target, Coerce(value, field.FieldType));
			}
		}

		public static bool EqualityOperator(object a, object b) => Equals(a, b);
		public static int UnboxInt32(object o) => Convert.ToInt32(o);
		public static object Coerce(object o, Type type) => o == null || type.IsInstanceOfType(o) ? o : Convert.ChangeType(o, type);

		/// <summary>target[args], or target.name[args] when a name is given.</summary>
		public static object GetSlice(object target, string name, object[] args)
		{
			if (name != "")
				target = target.GetType().GetProperty(name).GetValue(target);
			return target is System.Array array ? array.GetValue(UnboxInt32(args[0])) : target.GetType().GetProperty("Item").GetValue(target, args);
		}
	}
}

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

	public static class UnityRuntimeServices
	{
		/// <summary>Calls the method by name on the object, or the static one when the target is a Type.</summary>
		public static object Invoke(object target, string name, object[] args, Type scriptBaseType)
		{
			var type = target as Type ?? target.GetType();
			var flags = BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.OptionalParamBinding | (target is Type ? BindingFlags.Static : BindingFlags.Instance);
			return type.InvokeMember(name, flags, null, target is Type ? null : target, args);
		}
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string value) => int.Parse(value);
	}
}
