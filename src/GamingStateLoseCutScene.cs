/*
 * Fades out, then starts the lose cutscene inside the fade callback. When the cutscene reports
 * completion the machine moves to GamingStateLose, whose end tears the cutscene down.
 */
using UnityEngine;

public class GamingStateLoseCutScene : Prime31.StateKit.SKState<GamingManager> {

    public override void onInitialized() {
        //初始化
    }

    public override void begin() {
        CameraFade.Instance.FadeOut(1, () => {
            _context.cutSceneEventLose.Begin(onCutSceneComplete);
        });
    }

    public override void reason() {
        //不需要跳转
    }

    public override void update(float deltaTime) {
    }

    public override void end() {
    }

    void onCutSceneComplete() {
        _machine.changeState<GamingStateLose>();
    }
}
