/*
 * Main play state: each update eases vp_TimeUtility's time scale toward 1 unless the game is
 * paused, then checks the current map's victory rule.
 */
using UnityEngine;
/// <summary>
/// 游戏状态：战斗状态
/// </summary>
public class GamingStatePlaying : Prime31.StateKit.SKState<GamingManager> {

	public override void onInitialized (){
        base.onInitialized ();
	}

	public override void begin(){
	}

	public override void reason(){
	}

	public override void update(float deltaTime){
        if(!vp_TimeUtility.Paused){
            vp_TimeUtility.FadeTimeScale(1, 0.2f);
        }
        if (GameController.CurrentPlayingGameMap != null) {
            // KillZombiesCount wins once KilledZombiesCount reaches VictoryAmount, and TimeLimited
            // once PassedTime does; any other type, or no current map, never leaves this state
            // from here.
            switch (GameController.CurrentPlayingGameMap.VictoryType) {
                case GameVictoryType.KillZombiesCount:
                    if (GamingManager.KilledZombiesCount >= GameController.CurrentPlayingGameMap.VictoryAmount) {
                        _machine.changeState<GamingStateVictoryCutScene>();
                    }
                    break;
                case GameVictoryType.TimeLimited:
                    if (GamingManager.PassedTime >= GameController.CurrentPlayingGameMap.VictoryAmount) {
                        _machine.changeState<GamingStateVictoryCutScene>();
                    }
                    break;
            }
        }
    }

    public override void end() {
	}
}
