/*
 * State for browsing consumable items. It loads all items at initialization, starts at index 0
 * each time it begins, and moves through them with clamped next and previous steps. It shows the
 * description and stock, keeps the lock hidden, and each successful purchase adds one to the
 * current item's stock, which update copies to the label every frame.
 */
using UnityEngine;

/// <summary>
/// 买药的状态
/// </summary>
public class ItemsState : AbstractItemState {

	protected ItemModel[] items;

	/// <summary>
	/// 当前显示的Items的长度
	/// </summary>
	public override int ItemsLength {
		get { return items.Length; }
	}
	
	public override void onInitialized ()
	{
		base.onInitialized ();

		items = ItemsDataBase.Instance.GetAllItems();
		
		end();
	}
	
	public override void begin ()
	{
		currentShowingIndex = 0;
		base.begin ();
		RefreshArrowButtons(items.Length);	

		_context.itemToggle.value = true;
	}
	
	public override void reason () {
	}
	
	public override void update (float deltaTime)
	{
		_context.ItemStock.text = items[currentShowingIndex].ItemsStock.ToString();
	}
	
	public override void ShowNextItem ()
	{
		// Clamping keeps the index at the ends, so Next on the last item shows that same item
		// again.
		int index = Mathf.Clamp (currentShowingIndex + 1, 0, items.Length - 1);
		ShowItem(index);
	}
	
	public override void ShowPreviousItem () {
		int index = Mathf.Clamp (currentShowingIndex - 1, 0, items.Length - 1);
		ShowItem(index);
	}

	protected override void ShowItemInfos () {
		base.ShowItemInfos ();
		
		_context.ItemStockTweenAlpha.Play(true);
		_context.ItemDescriptionTween.Play(true);
				
		ItemModel model = items[currentShowingIndex];
		_context.ItemDescription.text = Localization.Get(model.Description);
		
		// Items are passed as neither purchased nor equipped.
		_context.ChangePurchaseButtons(false, false);
		
		// An unlock level of 0 keeps the lock overlay hidden.
		_context.itemModelCameraController.RefreshLock(0, 0, false);
		
		_context.ItemStock.text = model.ItemsStock.ToString();
	}

	protected override void HideItemInfos () {
		_context.ItemDescriptionTween.Play(false);
		_context.ItemStockTweenAlpha.Play(false);
	}
	
	public override BaseItemModel CurrentShowingItem {
		get {
			return items[currentShowingIndex];
		}
	}

	public override void EquipCurrent () {
		
	}

	public override void PurchaseUpgrade () {
		
	}

	protected override void ShowItem (int index) {
		base.ShowItem (index);
		// The arrows are recomputed after each move, e.g. the left arrow hides at index 0.
		RefreshArrowButtons(items.Length);
	}

	protected override void OnPurchaseSuccess () {

		items[currentShowingIndex].ItemsStock ++;
	}
}
