/*
 * Passes MoreGames and Exit to one Android Java Tools object, created in the static constructor,
 * and logs each method name before the call.
 */
using UnityEngine;

namespace com.belranex.egame
{
	public static class Tools
	{
		static string _tag = "EGameTools";
		
		static AndroidJavaObject plugin;
		static Tools()
		{
			plugin = new AndroidJavaObject("com.belranex.unity.egame.Tools");
		}
		
		private static void call(string method)
		{
			Debug.Log(string.Format("[{0}][{1}]", _tag, method));
			plugin.Call(method);
		}
		
		public static void MoreGames()
		{
			call("MoreGames");
		}
		
		public static void Exit()
		{
			call("Exit");
		}
	}
}
