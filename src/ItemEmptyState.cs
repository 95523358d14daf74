/*
 * Placeholder state for the guns and items screen that implements every ItemsStateInterface action
 * as a no-op and reports no current item.
 */
using Prime31.StateKit;

/// <summary>
/// 道具、枪械界面中 空对象
/// </summary>
public class ItemEmptyState : SKState<SelectGunsUIState>, ItemsStateInterface
{
	public void ShowNextItem () {
	}
	public void ShowPreviousItem () {
	}
	public void ShowItemInfos () {
		}

	/// <summary>
	/// Returns null, so any reader of the current item must cope with there being no selection.
	/// </summary>
	public BaseItemModel CurrentShowingItem { get { return null; } }
	public override void onInitialized ()
	{
		base.onInitialized ();
	}
	
	public override void begin () {
		base.begin ();
	}
	
	public override void reason () {
		base.reason ();
	}
	
	public override void update (float deltaTime){
		}
	
	public override void end () {
		base.end ();
	}

	public void EquipCurrent () {
	}

	public void PurchaseUpgrade () {
	}
	
	public void PurchaseWithDiamond () {
	}

	public void PurchaseWithCash () {

	}
}
