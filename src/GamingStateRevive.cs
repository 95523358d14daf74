/*
 * Revive state: it pauses, resets GamingManager, activates the revive event object, raises
 * ReviveEvent and ends a running focus cutscene. After a camera fade it unpauses and returns to
 * Playing. DefenceBuildingBehaviorDamageHandler and CarResetOnRestart watch for this state to
 * restore themselves.
 */
using UnityEngine;
using System;
/// <summary>
/// 复活
/// </summary>
public class GamingStateRevive : Prime31.StateKit.SKState<GamingManager> {

    private GameObject reviveGameObject;

    public event Action ReviveEvent;

	public override void onInitialized (){
		//初始化
	}

	public override void begin(){
        vp_TimeUtility.Paused = true;
        _context.Reset();
        SendReviveEventToAllFSM();
        if (ReviveEvent != null) {
            ReviveEvent();
        }
        if (_context.cutSceneFocusEvent.enabled) {
            _context.cutSceneFocusEvent.End();
        }
        CameraFade.Instance.FadeOut(1, 0, 1, () => {
            // Unpausing before the change matters, because GamingStatePlaying eases the time scale
            // only while the game is not paused.
            vp_TimeUtility.Paused = false;
            _machine.changeState<GamingStatePlaying>();
            CameraFade.Instance.FadeIn(1, 1, 0, null);
        });
	}

    /// <summary>
    /// 发送复活事件给所有角色
    /// </summary>
    private void SendReviveEventToAllFSM() {
        // The event object is instantiated once from "Event/Revive" and reactivated on later
        // revives.
        if (reviveGameObject == null) {
            GameObject rGO = GamingResourceManager.Load<GameObject>("Event/Revive");
            if (rGO != null) {
                reviveGameObject = UnityEngine.Object.Instantiate(rGO) as GameObject;
            }
        }
        reviveGameObject.SetActive(true);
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
