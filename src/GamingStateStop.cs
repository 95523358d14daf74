/*
 * Idle state before a game starts; entering it stops the Everyplay recording, and nothing else
 * happens until another state is chosen.
 */
using UnityEngine;
/// <summary>
/// 游戏状态：等待游戏开始
/// </summary>
public class GamingStateStop : Prime31.StateKit.SKState<GamingManager> {

    public override void onInitialized() {
        //初始化
    }

    public override void begin() {
        EveryplayManager.StopRecording();
    }

    public override void reason() {
        //不需要跳转
    }

    public override void update(float deltaTime) {
        //离开此状态判断
    }

    public override void end() {

    }
}
