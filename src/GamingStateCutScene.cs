/*
 * Base state for story cutscenes: on entry it asks the player's attack to stop, and subclasses add
 * the scene and leave the state themselves.
 */
using UnityEngine;
/// <summary>
/// 剧情动画
/// </summary>
public class GamingStateCutScene : Prime31.StateKit.SKState<GamingManager> {

	public override void onInitialized (){
		//初始化
	}

	public override void begin(){
        if(_context.player != null){
            _context.player.Attack.TryStop(true);
        }
	}

	public override void reason(){
		//不需要跳转
	}

	public override void update(float deltaTime){
        //离开此状态判断
	}

	public override void end(){

	}
}
