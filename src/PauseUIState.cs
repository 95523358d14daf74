/*
 * Pause screen state: while it is active, game time is frozen through vp_TimeUtility.Paused and
 * Everyplay recording is paused, and end() undoes both. Its three buttons either return to the
 * previous UI state or stop gameplay, switch the UI machine to the map or gun-selection screen,
 * and load the empty scene half a second later.
 */
using UnityEngine;

public class PauseUIState : UIState
{
	public GameObject menuButton;
	public GameObject restartButton;
	public GameObject resumeButton;
	
	public override void onInitialized()
	{
		base.onInitialized ();
		
		UIEventListener.Get(menuButton).onClick = OnMainMenuButtonClick;
		UIEventListener.Get(restartButton).onClick = OnRestartButtonClick;
		UIEventListener.Get(resumeButton).onClick = OnResumeButtonClick;
	}
	
	public override void begin ()
	{
		CBPHAdManager.ShowAd(ADPlaceMent.pause_screen);
		
		base.begin ();
		vp_TimeUtility.Paused = true;
		
		EveryplayManager.PauseRecording(true);
	}
	
	public override void end ()
	{
		base.end ();
		
		vp_TimeUtility.Paused = false;
		
		EveryplayManager.PauseRecording(false);
	}
	
	public virtual void OnMainMenuButtonClick(GameObject o)
	{
		GamingManager.Instance.Machine.changeState<GamingStateStop>();
		_machine.changeState<MapUIState>(true);
		vp_Timer.In(0.5f, delegate () {
			Application.LoadLevelAsync(GameScene.EmptyScene.ToString());
		}, null);
	}
	
	public virtual void OnRestartButtonClick(GameObject o)
	{
		GamingManager.Instance.Machine.changeState<GamingStateStop>();
		_machine.changeState<SelectGunsUIState>(true);
		vp_Timer.In(0.5f, delegate () {
			Application.LoadLevelAsync(GameScene.EmptyScene.ToString());
		}, null);
	}
	
	public virtual void OnResumeButtonClick(GameObject o)
	{
		// Resuming goes back to the machine's previous state, and leaving this state runs end(),
		// which unpauses time and recording.
		_machine.changeToPreviousState();
	}
}
