// Stand-in for the UnityScript runtime (Boo.Lang.Runtime.RuntimeServices, UnityScript.Lang.Extensions, UnityScript.Lang.UnityRuntimeServices) that the converted scripts call; Boo.Lang is not served on NuGet.
using System;
using System.Collections;
using System.Reflection;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>The value as that type: itself, a Convert.ChangeType conversion, or a user-defined implicit conversion.</summary>
		public static object Coerce(object value, Type toType)
		{
			if(value == null || toType.IsInstanceOfType(value)) return value;
			if(value is IConvertible && typeof(IConvertible).IsAssignableFrom(toType)) return Convert.ChangeType(value, toType);
			foreach(MethodInfo m in value.GetType().GetMethods(BindingFlags.Public | BindingFlags.Static))
				if(m.Name == "op_Implicit" && m.ReturnType == toType) return m.Invoke(null, new object[] { value });
			throw new InvalidCastException("Cannot cast from '" + value.GetType() + "' to '" + toType + "'.");
		}

		/// <summary>Equality with Unity's null rules when either side is a UnityEngine.Object (destroyed equals null).</summary>
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if(lhs is UnityEngine.Object || rhs is UnityEngine.Object)
				return (lhs == null || lhs is UnityEngine.Object) && (rhs == null || rhs is UnityEngine.Object) && (UnityEngine.Object)lhs == (UnityEngine.Object)rhs;
			return Equals(lhs, rhs);
		}
	}
}

namespace UnityScript.Lang
{
	public static class Extensions
	{
		public static int get_length(Array a) { return a.Length; }
	}

	public static class UnityRuntimeServices
	{
		public static IEnumerator EmptyEnumerator { get { return new object[0].GetEnumerator(); } }
		public static Type GetTypeOf(object o) { return o == null ? null : o.GetType(); }
	}
}
