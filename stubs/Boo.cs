// Stand-in for the Boo and UnityScript runtimes that compiled UnityScript calls: Boo.Lang.Runtime's
// RuntimeServices with the members gamePlay.cs calls, and the UnityScript.Lang namespace it imports.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs == null || rhs == null)
				return lhs == rhs;
			if (IsNumber(lhs) && IsNumber(rhs))
				return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
			return lhs.Equals(rhs);
		}

		static bool IsNumber(object value)
		{
			TypeCode code = Convert.GetTypeCode(value);
			return code >= TypeCode.SByte && code <= TypeCode.Decimal;
		}

		public static string op_Addition(string lhs, object rhs)
		{
			return lhs + rhs;
		}
	}
}

namespace UnityScript.Lang
{
	// Holds nothing: a namespace is seen from another assembly only through a type in it.
	internal static class UnityBuiltins
	{
	}
}
