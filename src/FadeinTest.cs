/*
 * Each click alternates CameraFade between fading in and fading out, starting with fade-in.
 */
using UnityEngine;

public class FadeinTest : MonoBehaviour {
	
	public bool fadein =true;
	
	void OnClick () {
		if( fadein){
			CameraFade.Instance.FadeIn();
		}else{
			CameraFade.Instance.FadeOut();
		}
		fadein=!fadein;
	}
}
