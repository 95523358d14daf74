/*
 * The same slowed-time focus cutscene, played when a zombie reaches the safe house, but it always
 * hides the camera and returns to Playing.
 */
using UnityEngine;
/// <summary>
/// 僵尸进入安全点时的剧情动画
/// </summary>
public class GamingStateCutSceneZombieEnterSafeHouse : GamingStateCutScene {

    public override void begin() {
        base.begin();
        vp_TimeUtility.TimeScale = 0.1f;
        _context.cutSceneFocusEvent.Begin(_context.ReduceLifeBehavior.m_Transform.position + Vector3.up, OnComplete);
    }

    public override void update(float deltaTime) {
        base.update(deltaTime);
    }

    /// <summary>
    /// Leaving restores time scale 1 and fades the view back in, however the state ends.
    /// </summary>
    public override void end() {
        base.end();
        vp_TimeUtility.TimeScale = 1f;
        CameraFade.Instance.FadeIn(1f, null);
    }

    void OnComplete() {
        _machine.changeState<GamingStatePlaying>();
    }
}
