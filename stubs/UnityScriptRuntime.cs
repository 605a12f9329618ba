// Stand-in for the UnityScript runtime that compiled UnityScript calls, which no registry serves:
// its dynamic array.
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array : List<object>
	{
		public int length => Count;
	}
}
