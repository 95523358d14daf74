namespace IAP
{
	/// <summary>
	/// A product the store offers: its catalogue entry plus what the store reported.
	/// </summary>
	public class IAPInfo : IAPBase
	{
		public string RealStoreSku;
		public bool IsPurchased;
		public bool IsOwned;
		public SkuDetails Details;

		public IAPInfo(IAPObject obj)
		{
			SKU = obj.SKU;
			NonConsumable = obj.NonConsumable;
			Subscription = obj.Subscription;
			SpriteName = obj.SpriteName;
			Invisible = obj.Invisible;
		}
	}
}
