/*
 * Fades an NGUI panel in or out as part of a scene transition. Process turns the elapsed time into
 * a smoothed progress value, and LateUpdate copies that value to the panel alpha once per frame,
 * after every Update has run. In the Ending state the time is mirrored, so the same curve runs
 * backwards.
 */
using UnityEngine;

/// <summary>
/// Mask transition for fade in and out of NGUI object(s)
/// </summary>
public class SMTransitionFadeInWithNGUI : SMTransition
{
 
 	/// <summary>
 	/// Theoject to look after for fading
 	/// </summary>
 	[SerializeField] private UIPanel		panel						= null;

	/// <summary>
	/// Progress written by Process and read by LateUpdate; it keeps its last value after the
	/// transition stops calling Process.
	/// </summary>
	private float	progress						= 0; // current progress of transition
	public	float	duration						= 1f; // duration of transition

	//=================================================================================================================
	// Frame by frame calculations
	//=================================================================================================================
	protected override bool Process(float elapsedTime)
	{
		// reverse cureent time depending on state as we can be doing either fade out (ending) or fade in (starting)
		float curTime	= elapsedTime;
		// Mirrors time when ending, so the value starts full and falls: with duration 1 and
		// elapsedTime 0.25, curTime becomes 0.75.
		if (state == SMTransitionState.Ending) curTime = this.duration - curTime;

		// The curve is always computed over 0..duration; only curTime changes between fading in
		// and fading out.
		progress	= SMTransitionUtils.SmoothProgress(  0, this.duration, curTime);
		
		// Uses the unmirrored elapsedTime, so both directions report completion at the same
		// moment, once elapsedTime reaches duration.
		return elapsedTime < this.duration;
	}

	//=================================================================================================================
	//	Apply masking ONLY only once after Update. If we are too fast, the texture mask won't have time to
	//	reverted back to original before the frame is rendered causing unexpected flicker.
	//=================================================================================================================
	void LateUpdate()
	{
		// Runs every frame, not only while fading, so the panel keeps the last progress value
		// between transitions.
		panel.alpha = progress;
	}
}
