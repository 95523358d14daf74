/*
 * Victory state that, on entry, switches the UI to the game-over screen, raises the current
 * chapter's unlock index to this map's UnLockIndex and clears the tutorial flag. On exit it hides
 * the gaming UI and ends the victory cut scene half a second later.
 */
using UnityEngine;
using Prime31.StateKit;

public class GamingStateVictory : SKState<GamingManager>
{
	public override void onInitialized ()
	{
	
	}
	
	public override void begin ()
	{
		UIController.Instance.StateMachine.changeState<GameOverUIState>(true);
		
		// Maps with a null or empty chapter leave unlock progress untouched.
		if(!string.IsNullOrEmpty(GameController.CurrentPlayingGameMap.Chapter)){
			GameController.ChapterUnlockIndex[GameController.CurrentPlayingGameMap.Chapter].CurrentUnlockIndex = GameController.CurrentPlayingGameMap.UnLockIndex;
		}
		GameController.ShowToturial = false;
	}
	
	public override void reason ()
	{
	
	}
	
	public override void update (float deltaTime)
	{
		
	}
	
	public override void end ()
	{
		_context.ShouldShowGamingUI = false;
		
		vp_Timer.In(0.5f,()=>{
			_context.cutSceneEventVictory.End();
		});
	}
}
