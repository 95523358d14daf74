/*
 * Reads whether the target GameObject's AudioSource is playing into resultStore and fires
 * OnPlaying or OnStopPlaying to match; with no target or no AudioSource, nothing is stored or
 * sent.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory(ActionCategory.Audio)]
public class GetAudioIsPlaying : FsmStateAction
{
	public FsmOwnerDefault gameObject;
	
	public FsmEvent OnPlaying;
	public FsmEvent OnStopPlaying;
	
	public FsmBool resultStore;
	
	private AudioSource audio;
	
	public override void OnEnter()
	{
		var go = Fsm.GetOwnerDefaultTarget(gameObject);

		if (go != null)
		{
			audio = go.audio;

			if (audio != null)
			{
				resultStore.Value = audio.isPlaying;

				if (audio.isPlaying)
				{
					Fsm.Event(OnPlaying);
				}
				else
				{
					Fsm.Event(OnStopPlaying);
				}
			}
		}
		
		Finish();
	}
}
