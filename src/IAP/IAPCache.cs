using System.Collections.Generic;
using UnityEngine;

namespace IAP
{
	/// <summary>
	/// Store product details shipped with the game (Resources/IAPCache.txt), one product a line:
	/// SKU|price|title|description.
	/// </summary>
	public static class IAPCache
	{
		public static List<SkuDetails> GetAllAvailableSkus()
		{
			return Read("IAPCache");
		}

		internal static List<SkuDetails> Read(string name)
		{
			List<SkuDetails> skus = new List<SkuDetails>();
			TextAsset asset = Resources.Load<TextAsset>(name);
			foreach (string line in (asset == null || asset.text == null ? string.Empty : asset.text).Split('\n'))
			{
				string[] fields = line.Trim().Split('|');
				if (fields.Length == 4)
				{
					skus.Add(new SkuDetails(fields[0], fields[1], fields[2], fields[3]));
				}
			}
			return skus;
		}
	}

	/// <summary>
	/// Details that replace the shipped ones when a Resources/IAPCacheExtra.txt ships; none does.
	/// </summary>
	public static class IAPCacheExtra
	{
		public static List<SkuDetails> GetAllAvailableSkus()
		{
			return IAPCache.Read("IAPCacheExtra");
		}
	}
}
