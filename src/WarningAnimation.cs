/*
 * Show starts a looping warning tween, and End plays it once in reverse. isShowing makes repeated
 * calls do nothing. The tween is the first UITweener on this object or its children, inactive ones
 * included.
 */
using UnityEngine;

[RequireComponent(typeof(UITweener))]
public class WarningAnimation : MonoBehaviour
{

    bool isShowing;
    UITweener tweener;

    public UITweener Tweener
    {
        get
        {
            if (tweener == null)
            {
                tweener = GetComponentsInChildren<UITweener>(true)[0];
            }
            return tweener;
        }
    }

    public void Show()
    {
        if (!isShowing)
        {
            Tweener.style = UITweener.Style.Loop;
            Tweener.PlayForward();
            isShowing = true;
        }
    }

    public void End()
    {
        if (isShowing)
        {
            Tweener.style = UITweener.Style.Once;
            Tweener.PlayReverse();
            isShowing = false;
        }
    }

}
