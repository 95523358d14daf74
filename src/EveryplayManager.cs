/*
 * Static facade that forwards every recording, sharing and metadata call to one IEveryplay
 * implementation held in a public field. The static constructor installs EveryplayNone, whose
 * members do nothing and report no support. Calls therefore work before any other implementation
 * is assigned.
 */
using UnityEngine;

public class EveryplayManager {
	
	/// <summary>
	/// Assigning a different IEveryplay here redirects all the calls below.
	/// </summary>
	public static IEveryplay everyplay;
	
	static EveryplayManager() {
		everyplay = new EveryplayNone();
	}
	
	public static bool CanEnableEveryPlay {
		get {
			return everyplay.CanEnableEveryPlay;
		}
		
		set {
			everyplay.CanEnableEveryPlay = value;
		}
	}
	
	public static void StartRecording () {
		everyplay.StartRecording();
	}
	
	public static void StopRecording () {
		everyplay.StopRecording();
	}
	
	public static void PauseRecording (bool isPause) {
		everyplay.PauseRecording(isPause);
	}
	
	public static bool IsRecordingSupported {
		get {
			return everyplay.IsRecordingSupported;
		}
	}
	
	public static bool IsSupported {
		get {
			return everyplay.IsSupported;
		}
	}
	
	public static void ShowSharingModal () {
		everyplay.ShowSharingModal();
	}
	
	public static void Show (string path = null) {
		everyplay.Show(path);
	}
	
	public static void SetMetadata (string key, object value) {
		everyplay.SetMetadata(key, value);
	}
}
