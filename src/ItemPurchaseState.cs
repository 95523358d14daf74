/*
 * Drives the purchase panel: animated price counters, the free-trial button and the discount
 * badge. Every frame update reads the current item from the state machine's current state. The
 * Item setter reacts only when that item changes: it refreshes the trial and discount visuals and
 * animates both prices, which are halved for the trial gun. begin and end fade the panel in and
 * out, and one shared deactive callback disables whichever tween finished at alpha zero.
 */
using Prime31.StateKit;
using UnityEngine;

/// <summary>
/// 一般性购买状态，购买、装备、升级、抽奖 等按钮
/// </summary>
public class ItemPurchaseState : SKState<SelectGunsUIState>
{
	/// <summary>
	/// 物体
	/// </summary>
	BaseItemModel item;
	
	/// <summary>
	/// 控制购买的alpha动画
	/// </summary>
	TweenAlpha widgetTween;
	/// <summary>
	/// 控制免费试用的alpha动画
	/// </summary>
	TweenAlpha tryWidgetTween;
	
	/// <summary>
	/// 获得支付按钮父对象的widget的Alpha动画
	/// </summary>
	public TweenAlpha WidgetTween
	{
		get {
			if (widgetTween == null)
			{
				widgetTween = TweenAlpha.Begin(_context.PurchaseButtons.cachedGameObject, 0.3f, 1f);
				widgetTween.from = 0f;
				widgetTween.enabled = false;
			}
			return widgetTween;
		}
	}
	
	/// <summary>
	/// 获得支付按钮父对象的widget的Alpha动画
	/// </summary>
	public TweenAlpha TryWidgetTween
	{
		get {
			if (tryWidgetTween == null)
			{
				tryWidgetTween = TweenAlpha.Begin(_context.TryButton.cachedGameObject, 0.3f, 1f);
				tryWidgetTween.from = 0f;
				tryWidgetTween.enabled = false;
			}
			return tryWidgetTween;
		}
	}
	
	
	BaseItemModel Item 
	{
		get { return item; } 
		set {
			if (item != value)
			{
				item = value;

				SetDiscount(item);
				
				// The trial gun costs half, truncated toward zero, e.g. 999 becomes 499.
				bool trial = string.Equals(item.ID, TrialGunManager.Instance.TrialGun.ID);
				
				SetPrice(_context.CashPriceTween, trial ? (int) (item.CashPrice * 0.5f) : item.CashPrice);
				SetPrice(_context.DiamondPriceTween, trial ? (int) (item.DiamondPrice * 0.5f) : item.DiamondPrice);
			}
		}
	}
	
	public override void onInitialized ()
	{
		EventDelegate.Add(WidgetTween.onFinished, deactive);
		EventDelegate.Add(TryWidgetTween.onFinished, deactive);
		EventDelegate.Add (_context.GetTweenAlpha(_context.DiscountWidget.cachedGameObject).onFinished, deactive);
		
		end();
	}
	
	public override void begin ()
	{
		_context.PurchaseButtons.cachedGameObject.SetActive(true);
		WidgetTween.PlayForward();
		
		if (item != null) {
			SetDiscount(item);
		}
	}
	
	void SetPrice (TweenLong priceTween, int price) {
		// The counter animates from the last price it showed to the new one, rather than from
		// zero.
		priceTween.from = priceTween.to;
		priceTween.ResetToBeginning();
		priceTween.to = price;
		priceTween.PlayForward();
	}
	
	private void SetDiscount(BaseItemModel item)
	{
		bool trial = string.Equals(item.ID, TrialGunManager.Instance.TrialGun.ID);
		// The try button appears only for the trial gun while it has uses left and is not
		// equipped.
		bool tyrTrial = trial && TrialGunManager.Instance.TrialGun.RemainCount > 0 && !TrialGunManager.Instance.TrialGun.IsEquiped;
		
		// The button is activated only when it should show; when it hides, the reverse fade runs
		// and deactive switches it off at zero alpha.
		if(tyrTrial)
		{
			_context.TryButton.cachedGameObject.SetActive(tyrTrial);
		}
        ///无论是否显示该按钮，先把动画执行一遍
		TryWidgetTween.Play(tyrTrial);
		
		_context.tryRemainCount.text = TrialGunManager.Instance.TrialGun.RemainCount.ToString();
		
		if (trial) {
			_context.DiscountWidget.cachedGameObject.SetActive(trial);
		} 
		_context.GetTweenAlpha(_context.DiscountWidget.cachedGameObject).Play(trial);
	}

	public override void reason () {}
	
	public override void update (float deltaTime)
	{
		// The current state must implement ItemsStateInterface for this cast to return an item.
		Item = (_context.StateMachine.currentState as ItemsStateInterface).CurrentShowingItem;
	}
	
	public override void end ()
	{
		WidgetTween.PlayReverse();
		TryWidgetTween.PlayReverse();
		_context.GetTweenAlpha(_context.DiscountWidget.cachedGameObject).Play(false);
	}

	private void deactive()
	{
		// UITweener.current identifies which of the three registered tweens just finished, so one
		// handler serves all of them.
		TweenAlpha alpha = UITweener.current as TweenAlpha;
		
		if (alpha != null && alpha.value == 0)
		{
			alpha.gameObject.SetActive(false);
		}
	}
}
