/*
 * Animator cutscene that also ends at once when the screen is touched.
 */
using UnityEngine;

public class StartCutSceneEvent : AnimatorCutSceneEvent {
    protected override void Update() {
        if (Input.touches.Length > 0) {
            OnComplete();
        }
        base.Update();
    }

}
