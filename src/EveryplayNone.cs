/*
 * Inert IEveryplay: every capability reports false, the setter discards its value, and each
 * recording or display method returns without doing anything.
 */
using UnityEngine;

public class EveryplayNone : IEveryplay {

	public bool CanEnableEveryPlay {
		get {
			return false;
		}

		set {

		}
	}

	public bool IsRecordingSupported {
		get {
			return false;
		}
	}

	public bool IsSupported {
		get {
			return false;
		}
	}

	public void PauseRecording (bool isPause) {
		
	}

	public void SetMetadata (string key, object value) {
		
	}

	public void Show (string path = null) {
		
	}

	public void ShowSharingModal () {
		
	}

	public void StartRecording () {
		
	}

	public void StopRecording () {
		
	}

}
