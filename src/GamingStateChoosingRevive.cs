/*
 * Pauses the game while the player decides whether to continue and unpauses on leaving; this state
 * never changes state itself.
 */
using UnityEngine;
/// <summary>
/// 选择是否继续
/// </summary>
public class GamingStateChoosingRevive : Prime31.StateKit.SKState<GamingManager> {

	public override void onInitialized (){
		//初始化
	}

	public override void begin(){
        vp_TimeUtility.Paused = true;
	}

	public override void reason(){
		//不需要跳转
	}

	public override void update(float deltaTime){
		//离开此状态判断
	}

	public override void end(){
        vp_TimeUtility.Paused = false;
	}
}
