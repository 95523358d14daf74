/// <summary>
/// What SelectGunsUIState asks of the current item state.
/// </summary>
public interface ItemsStateInterface
{
	BaseItemModel CurrentShowingItem { get; }

	void ShowNextItem();

	void ShowPreviousItem();

	void PurchaseWithCash();

	void PurchaseWithDiamond();

	void PurchaseUpgrade();

	void EquipCurrent();
}
