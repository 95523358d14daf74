/// <summary>
/// Product IDs. Values are saved as numbers (the sale pack queue), so members keep their order.
/// </summary>
public enum IAPSKU
{
	Undefined = 0,
	None = 0,
	Diamonds1,
	Diamonds2,
	Diamonds3,
	Diamonds4,
	Diamonds5,
	DoubleCoins,
	RemoveAds,
	RecoverStamina,
	SaleRevive,
	SaleGatling,
	SaleC4,
	SalePack1,
	SalePack2,
	SaleNewPack,
	SaleEpicPack,
	SaleAWPPack
}
