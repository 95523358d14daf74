/*
 * Cutscene shown when a life is lost. It slows time to 0.1 and focuses one unit above
 * ReduceLifeBehavior, keeping the camera shown when no lives remain.
 */
using UnityEngine;

public class GamingStateCutSceneKillSurvivor : GamingStateCutScene {

    /// <summary>
    /// Holds the delayed switch to Lose so that end() can cancel it if the state is left first.
    /// </summary>
    vp_Timer.Handle handler = new vp_Timer.Handle();

    public override void begin() {
        base.begin();
        vp_TimeUtility.TimeScale = 0.1f;
        _context.cutSceneFocusEvent.Begin(_context.ReduceLifeBehavior.m_Transform.position + Vector3.up, OnComplete, _context.Life > 0);
    }

    public override void update(float deltaTime) {
        base.update(deltaTime);
    }

    public override void end() {
        base.end();
        vp_TimeUtility.TimeScale = 1f;
        CameraFade.Instance.FadeIn(1f, null);
        handler.Cancel();
    }
	
	private void OnComplete(){
        if (_context.Life > 0) {
            _machine.changeState<GamingStatePlaying>();
        }
        else {
            // With no lives left, waits 2 times Time.timeScale before switching to the Lose state.
            vp_Timer.In(2 * Time.timeScale, () => {
                _machine.changeState<GamingStateLose>();
            }, handler);
        }
	}
}
