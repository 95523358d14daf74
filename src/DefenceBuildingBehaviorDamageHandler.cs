/*
 * Handler for a defended building: it registers itself as GamingManager's defenceBuildingHandler,
 * ignores player damage, and refills and reactivates itself on entering the revive state.
 */
using UnityEngine;

public class DefenceBuildingBehaviorDamageHandler : BehaviorDamageHandler {
    protected override void Init() {
        base.Init();
        GamingManager.Instance.defenceBuildingHandler = this;
    }

    public override void PlayerCauseDamage(float damage, bool headShot) {
        return;
    }

    protected override void OnGamingStateChanged() {
        if(GamingManager.Instance.Machine.currentState is GamingStateRevive){
            Reset();
            m_GameObject.SetActive(true);
        }
    }
}
