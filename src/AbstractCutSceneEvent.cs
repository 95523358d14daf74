/*
 * Base class for cutscene components. On Awake it caches its own transform and GameObject. It then
 * takes the first Camera among its children, including inactive ones, or creates a new one, and
 * keeps that camera hidden until a subclass shows it. Subclasses implement Begin, keep the
 * completion callback in onComplete and call it when the scene finishes, while End stops the scene
 * or tidies up after it.
 */
using UnityEngine;

/// <summary>
/// 过场动画基类
/// </summary>
public abstract class AbstractCutSceneEvent : MonoBehaviour {

    /// <summary>
    /// Passed as the iTween "speed" values for the look tween and the move tween in
    /// CutSceneFocusPositionEvent.
    /// </summary>
    public const float CAMERA_ROTATE_SPEED = 120f;
    public const float CAMERA_MOVE_SPEED = 10f;

    /// <summary>
    /// 缓存transform对象
    /// </summary>
    [HideInInspector]
    public Transform cachedTransform;
    /// <summary>
    /// 缓存gameObject对象
    /// </summary>
    [HideInInspector]
    public GameObject cachedGameObject;

    protected System.Action onComplete;

    private GameObject _cutSceneCamera;
    private Transform _cutSceneCameraTransform;

    public abstract void Begin(System.Action onComplete = null);
    public abstract void End();

    protected virtual void Awake() {
        cachedTransform = transform;
        cachedGameObject = gameObject;
        //找到过场动画相机
        Camera[] cameras = GetComponentsInChildren<Camera>(true);
        Camera camera = cameras.Length > 0 ? cameras[0] : null;
        if (camera == null) {
            // A created camera gets depth 5 so it draws after cameras of lower depth; no parent is
            // set for it here.
            camera = new GameObject("camera").AddComponent<Camera>();
            camera.depth = 5;
        }
        _cutSceneCamera = camera.gameObject;
        _cutSceneCameraTransform = camera.transform;
        // Starts hidden; CutSceneFocusPositionEvent shows it in Begin and hides it again when the
        // scene ends.
        _cutSceneCamera.SetActive(false);
    }


    /// <summary>
    /// 过场动画的主相机
    /// </summary>
    protected GameObject cutSceneCamera {
        get { return _cutSceneCamera; }
    }

    protected Transform cutSceneCameraTransform {
        get { return _cutSceneCameraTransform; }
    }

    /// <summary>
    /// Sets the bool parameter nameHash on each animator, walking the array from the end; a null
    /// array is skipped. AnimatorCutSceneEvent overrides this to restart states instead.
    /// </summary>
    protected virtual void SetSubAnimators(Animator[] animaotrs, int nameHash, bool value) {
        if (animaotrs != null) {
            for (int i = animaotrs.Length - 1; i >= 0; i--) {
                animaotrs[i].SetBool(nameHash, value);
            }
        }
    }
}
