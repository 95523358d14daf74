// Stand-in for NGUI's UIPlayTween: a click plays the tweens on its target, enabling the target first if asked to.
using UnityEngine;

namespace AnimationOrTween
{
	public enum EnableCondition
	{
		DoNothing,
		EnableThenPlay,
		IgnoreDisabledState,
	}
}

public class UIPlayTween : MonoBehaviour
{
	public GameObject tweenTarget;
	public AnimationOrTween.Direction playDirection = AnimationOrTween.Direction.Forward;
	public AnimationOrTween.EnableCondition ifDisabledOnPlay = AnimationOrTween.EnableCondition.DoNothing;

	void OnClick()
	{
		if (!tweenTarget.activeInHierarchy)
		{
			if (ifDisabledOnPlay != AnimationOrTween.EnableCondition.EnableThenPlay) return;
			tweenTarget.SetActive(true);
		}
		foreach (UITweener tween in tweenTarget.GetComponents<UITweener>()) tween.Play(playDirection != AnimationOrTween.Direction.Reverse);
	}
}
