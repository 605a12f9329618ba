// Stand-in for the UnityScript and Boo runtimes that compiled UnityScript calls, which no registry
// serves: the dynamic array, its enumerator, string addition and unboxing.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array : List<object>
	{
		public Array(params object[] items) : base(items) { }

		public int length => Count;
	}

	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object collection) => ((IEnumerable)collection).GetEnumerator();
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string left, string right) => left + right;

		public static int UnboxInt32(object value) => Convert.ToInt32(value);
	}
}
