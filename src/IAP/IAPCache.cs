using System.Collections.Generic;

namespace IAP
{
	/// <summary>
	/// Store product details kept from an earlier query. (Build skeleton; filled in by its own
	/// issue.)
	/// </summary>
	public static class IAPCache
	{
		public static List<SkuDetails> GetAllAvailableSkus()
		{
			return new List<SkuDetails>();
		}
	}

	public static class IAPCacheExtra
	{
		public static List<SkuDetails> GetAllAvailableSkus()
		{
			return new List<SkuDetails>();
		}
	}
}
