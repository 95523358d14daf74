/*
 * Holds a blinds transition in its Hold state until the level has loaded and the user confirms.
 * DoLoadLevel polls the asynchronous load to publish its progress, then sets loadingFinished and
 * keeps yielding until OnGUI sets userHasClickedContinue. The three fields are the only link
 * between the coroutine and the GUI. OnGUI draws the blinds first, then a centered label or button
 * on top.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Level load example demonstrating how to display and control user feedback during transition.
/// </summary>
public class SMTransitionWithUserFeedback:SMBlindsTransition {

    /// <summary>
    /// Set only by the Continue button; it lets DoLoadLevel finish and hides the overlay.
    /// </summary>
    bool userHasClickedContinue = false;
	bool loadingFinished = false;
	float progress = 0;
    
	/// <summary>
	/// No matter what amount of transitions we have, this function only called once per transition.
	/// If we return asynchronous operation, and it has a progress component, then we have the way to know 
	/// load progress.
	/// </summary>
	/// <returns></returns>
	protected override IEnumerator DoLoadLevel() {
		// If LoadLevel returns something that is not an AsyncOperation, the cast yields null.
		// Progress polling is then skipped, and the Continue button appears at once.
		AsyncOperation async = LoadLevel() as AsyncOperation;
		
		if (async != null) {
			while (!async.isDone) {
				// AsyncOperation.progress runs from 0 to 1; OnGUI scales it to a percentage.
				progress = async.progress;
				yield return false;
			}
		}
		loadingFinished = true;
		
		//wait until user clicks "Continue" before continuing with Ending transition.
		//This mode is great for race scenes or for tutorials.
        while (!userHasClickedContinue) {
            yield return false;
        }
    }

	/// <summary>
	/// Just draw with GUI during Hold state - all that is required for this feedback mode.
	/// </summary>
    public new void OnGUI() {
        // The blinds are drawn before the overlay, so the feedback UI sits on top of them.
        base.OnGUI();

        // The overlay shows only during Hold. Once the user clicks, it disappears even while the
        // state is still Hold.
        if (state == SMTransitionState.Hold && !userHasClickedContinue)
        {
            GUILayout.BeginArea(new Rect(0, 0, Screen.width, Screen.height));
            GUILayout.BeginHorizontal();
            GUILayout.FlexibleSpace();
            GUILayout.BeginVertical();
            GUILayout.FlexibleSpace();

			if (!loadingFinished) {
				// Shows progress times 100. For example, 0.45 shows as 45, possibly with float
				// digits.
				GUILayout.Label("Loading level. Progress " + (progress*100f));
			} else if (GUILayout.Button("Click to continue")) {
				userHasClickedContinue = true;
			}

            GUILayout.FlexibleSpace();
            GUILayout.EndVertical();
            GUILayout.FlexibleSpace();
            GUILayout.EndHorizontal();
            GUILayout.EndArea();
        } 
    }
}
