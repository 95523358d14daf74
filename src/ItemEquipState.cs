/*
 * Fades the Equip button in and out. begin activates the button and fades it in, and end fades it
 * out. When a fade finishes at alpha zero, deactive turns the button off. onInitialized hooks up
 * that callback and then calls end, so the button starts out hidden.
 */
using Prime31.StateKit;
using UnityEngine;

public class ItemEquipState : SKState<SelectGunsUIState>
{
	/// <summary>
	/// 控制Item装备的alpha动画
	/// </summary>
	TweenAlpha widgetTween;
	/// <summary>
	/// 获取按钮的widget的Alpha动画
	/// </summary>
	public TweenAlpha WidgetTween
	{
		get { 
			if (widgetTween == null)
			{
				// Created lazily on first use: a 0.3 s fade from 0 to 1 that stays disabled until
				// it is played.
				widgetTween = TweenAlpha.Begin(_context.EquipButton.cachedGameObject, 0.3f, 1f);
				widgetTween.from = 0f;
				widgetTween.enabled = false;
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
		_context.EquipButton.cachedGameObject.SetActive(true);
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
			_context.EquipButton.cachedGameObject.SetActive(false);
		}
	}
}
