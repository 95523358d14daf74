/*
 * Fades the Equipped indicator button in and out. begin activates the button and plays the fade
 * forward, and end plays it in reverse. onInitialized registers deactive, which disables the
 * button once the fade ends at alpha zero, and then calls end so it starts hidden.
 */
using Prime31.StateKit;
using UnityEngine;

public class ItemEquipedState : SKState<SelectGunsUIState>
{
	/// <summary>
	/// 控制Item装备的alpha动画
	/// </summary>
	TweenAlpha widgetTween;
	/// <summary>
	/// 获得Equiped按钮的widget的Alpha动画
	/// </summary>
	public TweenAlpha WidgetTween
	{
		get {
			if (widgetTween == null)
			{
				widgetTween = TweenAlpha.Begin(_context.EquipedButton.cachedGameObject, 0.3f, 1f);
				widgetTween.from = 0f;
				widgetTween.enabled = false;
				// Resetting puts the new tween at its start, alpha 0, so the first forward play
				// fades in from invisible.
				widgetTween.ResetToBeginning();
			}
			return widgetTween;
		}
	}
	
	public override void onInitialized ()
	{
		EventDelegate.Add(WidgetTween.onFinished, deactive);
		end();
	}
	
	public override void begin () {
		_context.EquipedButton.cachedGameObject.SetActive(true);
		WidgetTween.PlayForward();
	}
	
	public override void reason () {
	}
	
	public override void update (float deltaTime){}
	
	public override void end () {
		WidgetTween.PlayReverse();
	}
	
	private void deactive () {
		if (WidgetTween.value == 0) {
			_context.EquipedButton.cachedGameObject.SetActive(false);
		}
	}
}
