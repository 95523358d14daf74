/*
 * Game over state: entering switches the UI to the game-over screen, and leaving hides the gaming
 * UI and ends the lose cutscene after 0.1 via vp_Timer.
 */
using UnityEngine;

public class GamingStateLose : Prime31.StateKit.SKState<GamingManager> {

    public override void onInitialized() {
        //初始化
    }

    public override void begin() {
        UIController.Instance.StateMachine.changeState<GameOverUIState>(true);
    }

    public override void reason() {
        //不需要跳转
    }

    public override void update(float deltaTime) {
        //离开此状态判断
    }

    public override void end() {
        _context.ShouldShowGamingUI = false;
        vp_Timer.In(0.1f, _context.cutSceneEventLose.End);
    }
}
