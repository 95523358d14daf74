using Prime31.StateKit;

using System;

/// <summary>
/// 所有可显示的Item类型的状态机都将继承此抽象类
/// Gungs, Grenades, Equips, Assists, Tullets, Characters
/// </summary>
public abstract class AbstractItemState : SKState<SelectGunsUIState>, ItemsStateInterface {

	/// <summary>
	/// 当前显示的ITEM的索引
	/// </summary>
	protected int currentShowingIndex;

	/// <summary>
	/// 当前显示的ITEM
	/// <para>Abstract. need implementation.</para>
	/// </summary>
	public abstract BaseItemModel CurrentShowingItem { get; }
	/// <summary>
	/// 当前Items的长度
	/// <para>Abstract. need implementation.</para>
	/// </summary>
	public abstract int ItemsLength { get; }
	/// <summary>
	/// 升级
	/// <para>Abstract. need implementation.</para>
	/// </summary>
	public abstract void PurchaseUpgrade();
	/// <summary>
	/// 装备
	/// <para>Abstract. need implementation.</para>
	/// </summary>
	public abstract void EquipCurrent();
	/// <summary>
	/// 显示下一个
	/// <para>Abstract. need implementation.</para>
	/// </summary>
	public abstract void ShowNextItem();
	/// <summary>
	/// 显示上一个
	/// <para>Abstract. need implementation.</para>
	/// </summary>
	public abstract void ShowPreviousItem();
	/// <summary>
	/// 隐藏UI信息
	/// <para>Abstract. need implementation.</para>
	/// </summary>
	protected abstract void HideItemInfos();
	/// <summary>
	/// 购买成功后，会调用此方法
	/// <para>Abstract. need implementation.</para>
	/// </summary>
	protected abstract void OnPurchaseSuccess();


	/// <summary>
	/// 显示UI信息，子类将重写该方法
	/// </summary>
	protected virtual void ShowItemInfos () {
		// Runs on every index change and on begin, so the name and slider position always follow
		// currentShowingIndex.
		_context.ItemName.text = Localization.Get(CurrentShowingItem.ID);
		_context.itemsSlider.Show(currentShowingIndex, ItemsLength);
	}

	public bool Discount
	{
		// True only while the item shown is the current trial gun; prices then drop to half.
		get { return string.Equals(CurrentShowingItem.ID, TrialGunManager.Instance.TrialGun.ID); }
	}

	/// <summary>
	/// 钞票购买
	/// </summary>
	public virtual void PurchaseWithCash () {
		// Halving casts down to int, so an odd price loses the half: 1999 becomes 999.
		var cash = Discount ? (int)(CurrentShowingItem.CashPrice * 0.5f) : CurrentShowingItem.CashPrice;
		var diamond = Discount ? (int)(CurrentShowingItem.DiamondPrice * 0.5f) : CurrentShowingItem.DiamondPrice;

		// Below the unlock level only a diamond purchase is offered, with the unlock level passed
		// along; the cash price goes unused on that path.
		if (CurrentShowingItem.UnlockLevel > GameController.PlayerLevel)
		{
			GameController.PurchaseActionWithDiamond(LocalizedPurchaseActionLabel, diamond, OnPurchaseSuccess,
			CurrentShowingItem.UnlockLevel);
		}
		else
		{
			GameController.PurchaseActionWithCash(LocalizedPurchaseActionLabel, cash, OnPurchaseSuccess);
		}
	}

	/// <summary>
	/// 钻石购买
	/// </summary>
	public virtual void PurchaseWithDiamond () {
		// Same half-price rule as for cash: 45 diamonds become 22.
		var price = Discount ? (int)(CurrentShowingItem.DiamondPrice * 0.5f) : CurrentShowingItem.DiamondPrice;
		GameController.PurchaseActionWithDiamond(LocalizedPurchaseActionLabel, price, OnPurchaseSuccess);
	}

	/// <summary>
	/// 本地化购买提示信息
	/// </summary>
	protected virtual string LocalizedPurchaseActionLabel {
		get {			
			return string.Format(Localization.Get("msg-PurchaseAction"), Localization.Get(CurrentShowingItem.ID));
		}
	}
	/// <summary>
	/// 显示某个index的Item
	/// </summary>
	/// <param name="index">Index.</param>
	protected virtual void ShowItem (int index) {
		// Re-showing the same index skips the slide animation but still refreshes the info panel.
		if (currentShowingIndex != index) {
			// Moving to a higher index slides the new model in from the right, a lower one from
			// the left.
			bool right = currentShowingIndex < index;
			currentShowingIndex = index;
			
			if (right) {
				_context.itemModelCameraController.ShowFromRight(_context.LoadItem(CurrentShowingItem));
			} else {
				_context.itemModelCameraController.ShowFromLeft(_context.LoadItem(CurrentShowingItem));
			}
		}
		ShowItemInfos();
	}

	/// <summary>
	/// 显示左边的Arrow按钮
	/// </summary>
	/// <param name="show">If set to <c>true</c> show.</param>
	protected virtual void ShowLeftArrowButton (bool show = true) {
		_context.LeftButtonTweenAlpha.Play(show);
	}
	/// <summary>
	/// 显示右边的Arrow按钮
	/// </summary>
	/// <param name="show">If set to <c>true</c> show.</param>
	protected virtual void ShowRightArrowButton (bool show = true) {
		_context.RightButtonTweenAlpha.Play(show);
	}
	/// <summary>
	/// 刷新左右按钮，根据长度，和当前索引，看是否需要显示。
	/// </summary>
	/// <param name="length">Length.</param>
	protected virtual void RefreshArrowButtons (int length) {
		// Index 0 hides the left arrow; an index at or past length - 1 hides the right one, so a
		// single item shows neither.
		if (currentShowingIndex == 0) {
			_context.LeftButtonTweenAlpha.Play(false);
		} else {
			_context.LeftButtonTweenAlpha.Play(true);
		}
		
		if (currentShowingIndex >= length - 1) {
			_context.RightButtonTweenAlpha.Play(false);
		} else {
			_context.RightButtonTweenAlpha.Play(true);
		}
		
	}

	public override void begin()
	{
        // Hands the slider this state's ShowItem, so dragging the slider drives the index of
        // whichever state begun last.
        _context.itemsSlider.ShowItems = ShowItem;		
		// Entering a state always drops the model in from the top, whatever the previous index
		// was.
		_context.itemModelCameraController.ShowFromTop(_context.LoadItem(CurrentShowingItem));
		ShowItemInfos();
	}

	public override void end()
	{
		HideItemInfos();
	}
}
