/*
 * Plays one base-layer Animator state, named by EventName, as a cutscene. Begin restarts that
 * state and the sub animators from time 0 and enables the component. Update then polls the state's
 * normalized time and calls OnComplete once it reaches 1; OnComplete disables the component and
 * calls the callback. End sends the animators back to the Default state.
 */
using UnityEngine;

/// <summary>
/// 过场动画的事件
/// </summary>
public class AnimatorCutSceneEvent : AbstractCutSceneEvent {
    private Animator animator;
    public string EventName;
    public Animator[] SubAnimators;
    protected int StateHash;

    /// <summary>
    /// Full-path hash of the base layer's "Default" state, used by ChangeToDefault.
    /// </summary>
    protected static int DefaultState = Animator.StringToHash("Base Layer.Default");

    /// <summary>
    /// Normalized time of the event state clamped to 0..1, or 0 while the animator is in any other
    /// state; for example, a normalizedTime of 1.3 gives 1.
    /// </summary>
    private float playbackTime {
        get {
            AnimatorStateInfo currentAnimatorStateInfo = animator.GetCurrentAnimatorStateInfo(0);
            if (currentAnimatorStateInfo.nameHash == StateHash) {
                return Mathf.Clamp01(currentAnimatorStateInfo.normalizedTime);
            }
            return 0f;
        }
    }

    /// <summary>
    /// True until playbackTime is exactly 1, so it is also true while the animator is still in some
    /// other state.
    /// </summary>
    protected bool isPlaying {
        get {
            return playbackTime != 1;
        }
    }

    protected override void Awake() {
        base.Awake();

        animator = GetComponent<Animator>();
        // Hash of "Base Layer." plus EventName, built to match the full-path hash that nameHash
        // reports.
        StateHash = Animator.StringToHash("Base Layer." + EventName);
        // Disabled so Update does not poll before Begin runs.
        enabled = false;
    }

    public override void Begin(System.Action onComplete) {
        CameraFade.Instance.FadeIn();
        this.onComplete = onComplete;
        SetSubAnimators(SubAnimators, StateHash, true);
        enabled = true;
        animator.Play(StateHash, 0, 0f);
        // Update(0) applies the Play at once, so the state info already reports StateHash at the
        // first Update check.
        animator.Update(0);
    }

    /// <summary>
    /// Restarts each sub animator in the nameHash state; value is not used.
    /// </summary>
    protected override void SetSubAnimators(Animator[] animaotrs, int nameHash, bool value) {
        if (animaotrs != null) {
            for (int i = 0; i < animaotrs.Length; i++) {
                animaotrs[i].Play(nameHash, 0, 0f);
                animaotrs[i].Update(0);
            }
        }
    }


    /// <summary>
    /// Advances each animator by delta seconds by hand; a null array is skipped.
    /// </summary>
    protected virtual void UpdateSubAnimator(Animator[] animators, float delta) {
        if (animators != null) {
            for (int i = 0; i < animators.Length; i++) {
                animators[i].Update(delta);
            }
        }
    }

    protected virtual void Update() {
        if (!isPlaying) {
            OnComplete();
        }
    }

    public virtual void OnComplete() {
        // Disabled first so Update stops calling OnComplete on later frames.
        enabled = false;
        if (onComplete != null) {
            onComplete();
        }
    }

    public override void End() {
        ChangeToDefault();
    }

    protected void ChangeToDefault() {
        // Resets only when the animator is still in the event state; otherwise the main and sub
        // animators are left as they are.
        if (animator.GetCurrentAnimatorStateInfo(0).nameHash == StateHash) {
            animator.Play(AnimatorCutSceneEvent.DefaultState, 0, 0f);
            SetSubAnimators(SubAnimators, AnimatorCutSceneEvent.DefaultState, true);
        }
    }
}
