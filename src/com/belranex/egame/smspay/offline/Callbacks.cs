/*
 * Java proxy whose lowercase methods log each payment result and pass it to the matching public
 * delegate when one is set.
 */
using System;

namespace com.belranex.egame.smspay.offline
{
	public class Callbacks : UnityEngine.AndroidJavaProxy
	{
		public Callbacks() : base("com.belranex.unity.egame.smspay.offline.Callbacks")
		{
			
		}
		
		public Action<string> OnPaySuccess;
		void onPaySuccess(string alias)
		{
			UnityEngine.Debug.Log(String.Format("[EGameSMSPayOffline][onPaySuccess][{0}]", alias));
			// If the delegate is unset, the result is only logged.
			if (OnPaySuccess != null) OnPaySuccess(alias);
		}
		
		public Action<string, int> OnPayFailed;
		void onPayFailed(string alias, int errorInt)
		{
			UnityEngine.Debug.Log(String.Format("[EGameSMSPayOffline][onPayFailed][{0}|{1}]", alias, errorInt));
			if (OnPayFailed != null) OnPayFailed(alias, errorInt);
		}
		
		public Action<string> OnPayCancel;
		void onPayCancel(string alias)
		{
			UnityEngine.Debug.Log(String.Format("[EGameSMSPayOffline][onPayCancel][{0}]", alias));
			if (OnPayCancel != null) OnPayCancel(alias);
		}
	}
}
