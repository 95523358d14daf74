/// <summary>
/// 抽象子弹的状态，子类表示不同种类的子弹
/// </summary>
public abstract class AbstractTulletState : AbstractItemState 
{
	/// <summary>
	/// 显示当前子弹的UI信息
	/// </summary>
	protected override void ShowItemInfos()
	{
		// The base call sets the localized name and slider position before the bullet widgets are
		// shown.
		base.ShowItemInfos();

		_context.DamageSliderTween.Play(true);		
		_context.ItemLevelTweenAlpha.Play(true);

		// Every item shown here is expected to be a TulletModel.
		var model = CurrentShowingItem as TulletModel;
		
		// Feeds the current, next-level and max-level damage to the shared damage bar.
		_context.SetLengthChangeSliderValues(_context.DamageSlider,
		                  model.CurrentDamage,
		                  model.NextLevelDamage,
		                  model.MaxLevelDamage, 320, 0);

		RefreshUpgrade(model);
		RefreshPurchaseButtons(model);
		ShowItemLevel(model);
	}
	
	/// <summary>
	/// 隐藏当前子弹的UI信息
	/// </summary>
	protected override void HideItemInfos()
	{	
		_context.UpgradeButtonTween.Play(false);
		_context.DamageSliderTween.Play(false);		
		_context.ItemLevelTweenAlpha.Play(false);
	}
	
	/// <summary>
	/// 刷新购买按钮，如果没有购买，则显示购买，如果购买了则显示装备按钮
	/// </summary>
	protected virtual void RefreshPurchaseButtons (TulletModel model) {
		_context.itemModelCameraController.RefreshLock((int)GameController.PlayerLevel, model.UnlockLevel, model.IsPurchased);
		_context.ChangePurchaseButtons(model.IsPurchased, model.IsEquiped);
	}

	/// <summary>
	/// 刷新升级，是否显示升级按钮
	/// 如果没有购买，则不显示，如果已经是最大级则不显示
	/// </summary>
	/// <param name="model">Model.</param>
	protected virtual void RefreshUpgrade (TulletModel model) {
		bool show = false;
		// The upgrade button shows only for owned bullets below max level; e.g. level 5 of 5 hides
		// it.
		if (model.IsPurchased && model.CurrentLevel < model.MaxLevel) {
			show = true;
			// The price is formatted with group separators, e.g. 12000 as "12,000".
			_context.UpgradeLabel.text = string.Format("{0:N0}", model.CurrentUpgradePrice);
		}
		
		_context.UpgradeButtonTween.Play(show);
	}
	
	/// <summary>
	/// Shows the item level.
	/// 让显示的等级从0开始，动到实际的等级
	/// </summary>
	/// <param name="model">Model.</param>
	protected virtual void ShowItemLevel (TulletModel model) {
		// Starting from the previous target makes the counter run from the last level shown to the
		// new one, e.g. 3 to 4.
		_context.ItemLevelTween.from = _context.ItemLevelTween.to;
		_context.ItemLevelTween.to = model.CurrentLevel; 
		_context.ItemLevelTween.PlayForward();
	}

    ///购买成功后
    /// <summary>
    /// Raises the purchase success event.
    /// 购买成功后，刷新购买和升级按钮，还有装备
    /// </summary>
    protected override void OnPurchaseSuccess ()
    {
        TulletModel model = CurrentShowingItem as TulletModel;
        // The flag is set first so that both refreshes below show the owned state.
        model.IsPurchased = true;
        RefreshPurchaseButtons(model);
        RefreshUpgrade(model);
        EquipedNowAfterPurchase();
	}

	/// <summary>
	/// 购买成功后，是否立即装备
	/// </summary>
	protected virtual void EquipedNowAfterPurchase () {
		// The dialog returns at once, and EquipCurrent runs later, only if the player picks OK.
		UIMessage.ShowConform(string.Format(Localization.Get("EquipedNowAfterPurchase"), new object[0]),
		                      delegate(UIMessage.ConformEnum obj) {
			if (obj == UIMessage.ConformEnum.OK) {
				EquipCurrent();
			}
		}, true);
	}

	/// <summary>
	/// 装备当前子弹
	/// </summary>
	public override void EquipCurrent()
    {		
        TulletModel model = CurrentShowingItem as TulletModel;
        // An already equipped bullet returns early, so Equip is not called twice.
        if (model.IsEquiped) {
            return;
        }

        ItemsDataBase.Instance.Equip(model);
        RefreshPurchaseButtons(model);
	}


	/// <summary>
	/// 购买子弹升级
	/// </summary>
	public override void PurchaseUpgrade()
    {		
        TulletModel model = CurrentShowingItem as TulletModel;
        // The message names the level being bought, e.g. 3 when CurrentLevel is 2.
        string msg = string.Format(Localization.Get("msg-UpgradeAction"), Localization.Get(model.ID), model.CurrentLevel + 1);
        GameController.PurchaseActionWithCash(msg, model.CurrentUpgradePrice, OnPurchaseUpgradeSuccess);
	}
	
	/// <summary>
	/// 购买升级成功后，级别加1，刷新UI信息
	/// </summary>
	protected virtual void OnPurchaseUpgradeSuccess () {
		TulletModel model = CurrentShowingItem as TulletModel;
		model.CurrentLevel++;
		// Redraws the damage bar, upgrade price and level counter for the new level.
		ShowItemInfos();

		if (!model.IsEquiped) {
			EquipedNowAfterPurchase();
		}
	}

}
