/*
 * Start cutscene state: it fades out and plays the start cutscene; on completion it fades out
 * again, ends the cutscene and switches to Playing. Leaving fades the view in and only then
 * activates the "Event/Start" object, which is instantiated once and reused.
 */
using UnityEngine;

public class GamingStateStartCutScene : Prime31.StateKit.SKState<GamingManager> {
    private GameObject startGameObject; 
    public override void onInitialized() {
        base.onInitialized();
    }

    public override void begin() {

        CameraFade.Instance.FadeOut(1, () => {
            _context.cutSceneEventStart.Begin(onCutSceneComplete);
        });
    }

    public override void reason() {
        
    }

    public override void update(float deltaTime) {
    }

    public override void end() {
        CameraFade.Instance.FadeIn(1, SendStartEventToAllFSM);
    }

    private void onCutSceneComplete() {
        // The change to Playing happens inside this fade callback, so the fade-in in end() starts
        // after the cutscene has been ended.
        CameraFade.Instance.FadeOut(1, () => {
            _context.cutSceneEventStart.End();
            _machine.changeState<GamingStatePlaying>();
        });
    }

    /// <summary>
    /// 发送开始游戏事件给所有角色
    /// </summary>
    private void SendStartEventToAllFSM() {
        if (startGameObject == null) {
            GameObject rGO = GamingResourceManager.Load<GameObject>("Event/Start");
            if (rGO != null) {
                startGameObject = Object.Instantiate(rGO) as GameObject;
            }
        }
        startGameObject.SetActive(true);
    }
}
