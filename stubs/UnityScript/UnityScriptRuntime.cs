// Stand-in for the UnityScript runtime (UnityScript.Lang.UnityRuntimeServices) that the converted scripts call; it is not served on NuGet.
using System.Collections;

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		public static IEnumerator EmptyEnumerator { get { return new object[0].GetEnumerator(); } }
	}
}
