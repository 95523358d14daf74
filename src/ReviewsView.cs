/*
 * Rating prompt kept as a single persistent object, with its progress stored under "Reviews" in
 * xDataPrefs. Flag 0 counts Run calls, -1 waits Days after a postponement, and any other flag
 * stops prompting. Reviews forwards static calls to the live instance.
 */
using UnityEngine;
using System;

public class ReviewsView : MonoBehaviour {
	public int Min=1;   /// 最低满足
	public int Count=1; /// 满足后有可能的周期
	public int Days=1;  /// 间隔游戏运行的时间 	
	public string AppleID;
	public string BundleIdentifier;
	public bool OneOff; /// 只显示一次
	private System.Action _onComplete;
	private string xIndex = "Reviews";
	#region public 属性
	public string DeveloperURL {
		get { 
			return "https://play.google.com/store/apps/developer?id=Example+Studio&hl=en";
		}
	}
	#endregion
	#region 内部属性
	private bool isInited {
		get {
			return xDataPrefs.Get<bool> (xIndex, "isInited");
		}
		set {
			xDataPrefs.Set(xIndex, "isInited", value);
		}
	}
	private int flag {
		get {
			return xDataPrefs.Get<int> (xIndex, "flag");
		}
		set {
			xDataPrefs.Set(xIndex, "flag", value);
		}
	}
	private int count {
		get {
			return xDataPrefs.Get<int> (xIndex, "count");
		}
		set {
			xDataPrefs.Set(xIndex, "count", value);
		}
	}
	private string time {
		get {
			return xDataPrefs.Get<string> (xIndex, "time");
		}
		set {
			xDataPrefs.Set(xIndex, "time", value);
		}
	}
	#endregion
	#region public 方法
	private void Awake() {
		if (Reviews.Singleton != null) {			
			Destroy(gameObject);
		}
		else {
			Reviews.Singleton = this;
		}
		DontDestroyOnLoad(gameObject);
		// Min, Count and Days are forced to at least 1, so the modulo and day checks in Run never
		// see zero.
		Min = Min > 0?Min:1;
		Count = Count>0?Count:1;
		Days = Days>0?Days:1;
		if (string.IsNullOrEmpty(BundleIdentifier)) {
			Debug.LogError("[Reviews] Disabled. Invalid Bundle Identifier !");
		}
		else if (!isInited) {
			isInited = true;
			flag = 0;
			count = 0;
			time = string.Empty;
			xDataPrefs.Save(xIndex);
		}
	}

	public void Run(System.Action onComplete) {
		_onComplete = onComplete;
		bool open=false;
		switch (flag) {
			case -1:
			{
			// 忽略
				if ((DateTime.Now - DateTime.Parse(time)).Days>=Days) {
					open = showAlert();
				}
				break;
			}
			case 0:
			{
				// Example: with Min 3 and Count 2, the prompt appears on the 3rd, 5th and 7th
				// calls, when i is 0, 2 and 4.
				int i = count+1-Min;
				if (i==0 || (i>0 && i%Count==0)) 
				    open = showAlert();
				break;
			}
			default:
			break; 
		}
		count++;
		// When a prompt is shown, onComplete is deferred to OnCallBack instead of running here.
		if (!open) {
			if (_onComplete!=null) _onComplete();
		} 
	}

	private bool showAlert() {
		UIMessage.ShowConform("RateThisGame",OnCallBack,false);
		return true;
	}

	private void OnCallBack(UIMessage.ConformEnum result) {		
		if (result==UIMessage.ConformEnum.OK) {
			flag = 1;
			time =string.Empty;
			// Opens the store page for BundleIdentifier; onComplete then waits until the thanks
			// message is closed.
			Application.OpenURL("http://play.google.com/store/apps/details?id="+BundleIdentifier);
			UIMessage.ShowAlert("ThanksForRate",()=>{
				if (_onComplete!=null) _onComplete();
			},false);
		} else {
			if (result==UIMessage.ConformEnum.Cancel) {
				// Cancel returns to counting unless OneOff is set. Any other answer postpones the
				// prompt and timestamps now for the Days check.
				flag = OneOff?1:0;
				time =string.Empty;
			} else {
				flag = -1;
				time = DateTime.Now.ToString();
			}
			if (_onComplete!=null) _onComplete();
		}
	}
	#endregion
}

public static class Reviews 
{
	public static ReviewsView Singleton;
	#region 内部属性
	/// <summary>
	/// Logs an error when no instance has registered itself in Awake.
	/// </summary>
	private static bool IsSingleton {
		get {
			if (Singleton!=null) {
				return true;			
			}
			Debug.LogError("[Reviews] Uninstantiated.");
			return false;
		}
	}
	#endregion
	#region public 方法
	public static void Run () {
		Run(null);
	}
	public static void Run (System.Action onComplete) {
		if (IsSingleton) {
			Singleton.Run(onComplete);				
		}
	}
	public static void OpenDeveloperURL()
	{
		Application.OpenURL(Singleton.DeveloperURL);
	}
	#endregion
}
