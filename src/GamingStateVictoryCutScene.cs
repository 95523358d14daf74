/*
 * Fades the camera out over one second, then plays the victory cut scene and moves the machine to
 * GamingStateVictory when the scene reports completion.
 */
using UnityEngine;
using Prime31.StateKit;

public class GamingStateVictoryCutScene : SKState<GamingManager>
{
	public override void onInitialized ()
	{
	
	}
	
	public override void begin ()
	{
		CameraFade.Instance.FadeOut (1, () => {
			_context.cutSceneEventVictory.Begin(onCutSceneComplete);
			});
	}
	
	public override void reason ()
	{
	
	}
	
	public override void update (float deltaTime)
	{
		
	}
	
	public override void end ()
	{
		
	}
	
	private void onCutSceneComplete(){
		_machine.changeState<GamingStateVictory>();
	}
}
