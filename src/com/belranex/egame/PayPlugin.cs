/*
 * Exposes a static Pay entry point that passes a purchase alias to an Android Java payment object,
 * or reports success at once when isTest is set. The first instance to run Awake becomes the
 * singleton and survives scene loads, and later copies remove themselves. Java-side results arrive
 * through a Callbacks proxy whose delegates start coroutines. These coroutines wait for the end of
 * the frame and then invoke the handlers stored by the latest Pay call. Pause and resume events
 * are passed on to the Java object.
 */
using UnityEngine;
using System;
using System.Collections;
using com.belranex.egame.smspay;
using com.belranex.egame.smspay.offline;

namespace com.belranex.egame
{
	public class PayPlugin : MonoBehaviour {
		
		public bool isTest;
		
		private static PayPlugin instance;
		void Awake()
		{
			if (!instance)
			{
				instance = this;
				DontDestroyOnLoad(this);
			}else{
				// Destroy(this) removes only this component, and the return stops a second Java
				// plugin from being created.
				Destroy(this);
				return;
			}
			
			callbacks = new Callbacks {
				OnPaySuccess = (string alias) => {
					StartCoroutine(callOnPaySuccessHandler(alias));
				},
				OnPayFailed = (string alias, int errorCode) => {
					StartCoroutine(callOnPayFailedHandler(alias, errorCode));
				},
				OnPayCancel = (string alias) => {
					StartCoroutine(callOnPayCancelHandler(alias));
				}
			};
			plugin = new AndroidJavaObject("com.belranex.unity.egame.smspay.offline.PayPlugin", callbacks);
		}		
		
		void OnApplicationPause(bool isPause)
		{
			if(isPause)
				plugin.Call("OnPause");
			else
				plugin.Call("OnResume");
			
		}
		
		static string _tag = "EGameSMSPayOffline";
		private Callbacks callbacks;
		private System.Action<string> OnPaySuccessHandler;
		private System.Action<string, int, string> OnPayFailedHandler;
		private System.Action<string> OnPayCancelHandler;
		private AndroidJavaObject plugin;
		
		private IEnumerator callOnPaySuccessHandler(string alias)
		{
			// The handler runs from a Unity coroutine after the frame ends, not inside the proxy
			// call.
			yield return new WaitForEndOfFrame();
			OnPaySuccessHandler(alias);
		}
		
		private IEnumerator callOnPayFailedHandler(string alias, int errorCode)
		{
			yield return new WaitForEndOfFrame();
			OnPayFailedHandler(alias, errorCode, ErrMsg.Get(errorCode));
		}
		
		private IEnumerator callOnPayCancelHandler(string alias)
		{
			yield return new WaitForEndOfFrame();
			OnPayCancelHandler(alias);
		}
		
		private void doPay(string payAlias, System.Action<string> OnPaySuccess, System.Action<string, int, string> OnPayFailed, System.Action<string> OnPayCancel)
		{
			Debug.Log(String.Format("[{0}][Pay][{1}]", _tag, payAlias));
			// These fields are shared, so a second Pay call before the first result arrives
			// replaces the first caller's handlers.
			OnPaySuccessHandler = OnPaySuccess;
			OnPayFailedHandler = OnPayFailed;
			OnPayCancelHandler = OnPayCancel;
			
			if (isTest) 
			{
				Debug.Log(String.Format("[{0}][OnPaySuccess][TEST]", _tag));
				OnPaySuccessHandler(payAlias);
				return;
			}
				
			plugin.Call("pay", payAlias);
		}
		
		public static void Pay(string payAlias, System.Action<string> OnPaySuccess, System.Action<string, int, string> OnPayFailed, System.Action<string> OnPayCancel)
		{
			instance.doPay(payAlias, OnPaySuccess, OnPayFailed, OnPayCancel);
		}
		
	}
}
