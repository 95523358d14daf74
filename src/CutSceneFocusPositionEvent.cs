/*
 * Camera cutscene that starts at the player's first-person camera pose and turns to look at a
 * target position. It then copies that rotation back to the player camera and moves toward the
 * target, stopping 8 units short. Each step chains to the next through iTween oncomplete messages,
 * with ignoretimescale set so the scene still runs while game states slow time. At the end it
 * either fades out, hides the cutscene camera and calls back, or calls back at once and leaves the
 * camera on.
 */
using UnityEngine;

public class CutSceneFocusPositionEvent : AbstractCutSceneEvent {

    [HideInInspector]
    private Vector3 lookTargetPos = Vector3.zero;

    /// <summary>
    /// 过场动画是否在结束后隐藏过场动画相机
    /// </summary>
    private bool hideOnComplete = true;

    protected override void Awake() {
        base.Awake();
    }

    public override void Begin(System.Action onComplete = null) {
        // Without a target it looks at the world origin.
        Begin(Vector3.zero, onComplete);
    }

    /// <summary>
    /// 过场动画开始,让主角转向指定位置
    /// </summary>
    /// <param name="targetPos">需要转向的位置</param>
    /// <param name="onComplete">当转向过场动画完成后调用的方法</param>
    /// <param name="hideOnComplete">是否在结束后隐藏过场动画相机</param>
    public void Begin(Vector3 targetPos, System.Action onComplete = null,bool hideOnComplete = true) {
        
        cutSceneCameraTransform.localPosition = Vector3.zero;
        cutSceneCamera.SetActive(true);

        lookTargetPos = targetPos;
        this.onComplete = onComplete;
        this.hideOnComplete = hideOnComplete;

        // The scene starts exactly where the player's view is.
        cachedTransform.position = GamingManager.PlayerFPSCamera.position;
        cachedTransform.rotation = GamingManager.PlayerFPSCamera.rotation;
        //转向目标
        iTween.LookTo(cachedGameObject, iTween.Hash("ignoretimescale", true, "speed", CAMERA_ROTATE_SPEED, "looktarget", lookTargetPos, "easetype", iTween.EaseType.easeInOutSine, "oncompletetarget", cachedGameObject, "oncomplete", "OnLookToComplete"));
        
    }

    /// <summary>
    /// 转向目标完成时,会调用此方法
    /// </summary>
    void OnLookToComplete() {
        GamingManager.PlayerFPSCamera.rotation = cachedTransform.rotation;
        //计算移动距离
        float distance = Vector3.Distance(cachedTransform.position, lookTargetPos);
        //计算移动时间
        float time = 1 - 8 / distance;
        time = Mathf.Clamp01(time);
        Vector3 finishPos = Vector3.Lerp(cachedTransform.position, lookTargetPos, time);
        //开始移动
        iTween.MoveTo(cachedGameObject, iTween.Hash("position", finishPos, "ignoretimescale", true, "speed", CAMERA_MOVE_SPEED, "easetype", iTween.EaseType.easeInOutSine, "oncompletetarget", cachedGameObject, "oncomplete", "OnMoveToComplete"));

    }

    void OnMoveToComplete() {
        if (hideOnComplete) {
            // The wait scales with vp_TimeUtility.TimeScale, so it is 0.2 at a time scale of 0.1.
            vp_Timer.In(2 * vp_TimeUtility.TimeScale, Hide);
        }
        else {
            if (onComplete != null) {
                onComplete();
            }
        }
    }

    void Hide() {
        CameraFade.Instance.FadeOut(1f, deactive);
    }

    /// <summary>
    /// Shared ending for both Hide and End: hides the camera, then calls onComplete.
    /// </summary>
    void deactive() {
        cutSceneCamera.SetActive(false);
        if (onComplete != null) {
            onComplete();
        }
    }

    public override void End() {        
        // Hides after 0.1 via vp_Timer, and still calls the stored callback.
        vp_Timer.In(0.1f, deactive);
    }

}
