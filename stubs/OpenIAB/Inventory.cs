// Stand-in for OpenIAB's Inventory, SkuDetails and Purchase: built from the store's JSON text.
using System.Collections.Generic;
using System.Text.Json;

namespace OnePF
{
	public class Inventory
	{
		Dictionary<string, SkuDetails> skuMap = new Dictionary<string, SkuDetails>();
		Dictionary<string, Purchase> purchaseMap = new Dictionary<string, Purchase>();

		public Inventory(string json)
		{
			JsonElement root = JsonDocument.Parse(json).RootElement;
			foreach (JsonElement pair in root.GetProperty("skuMap").EnumerateArray())
			{
				skuMap[pair[0].GetString()] = new SkuDetails(pair[1].GetRawText());
			}
			foreach (JsonElement pair in root.GetProperty("purchaseMap").EnumerateArray())
			{
				purchaseMap[pair[0].GetString()] = new Purchase(pair[1].GetRawText());
			}
		}

		public void AddSkuDetails(SkuDetails d)
		{
			skuMap[d.Sku] = d;
		}

		public bool HasPurchase(string sku)
		{
			return purchaseMap.ContainsKey(sku);
		}

		public Purchase GetPurchase(string sku)
		{
			Purchase p;
			return purchaseMap.TryGetValue(sku, out p) ? p : null;
		}

		public override string ToString()
		{
			return string.Format("{{purchaseMap:[{0}], skuMap:[{1}]}}", string.Join(", ", purchaseMap.Values), string.Join(", ", skuMap.Values));
		}
	}

	public class SkuDetails
	{
		public string Sku { get; private set; }
		public string Title { get; private set; }
		public string Description { get; private set; }
		public string Price { get; private set; }

		public SkuDetails(string json)
		{
			JsonElement o = JsonDocument.Parse(json).RootElement;
			Sku = Field(o, "sku");
			Title = Field(o, "title");
			Description = Field(o, "description");
			Price = Field(o, "price");
		}

		internal static string Field(JsonElement o, string name)
		{
			JsonElement v;
			return o.TryGetProperty(name, out v) ? v.GetString() : "";
		}

		public override string ToString()
		{
			return string.Format("SkuDetails: sku={0}, title={1}, price={2}", Sku, Title, Price);
		}
	}

	public class Purchase
	{
		/// <summary>
		/// Only the sku is kept here, while OpenIAB's Purchase also carries the order id, token,
		/// developer payload, signature and original JSON.
		/// </summary>
		public string Sku { get; private set; }

		Purchase()
		{
		}

		public Purchase(string json)
		{
			JsonElement o = JsonDocument.Parse(json).RootElement;
			Sku = SkuDetails.Field(o, "sku");
		}

		public static Purchase CreateFromSku(string sku)
		{
			return new Purchase { Sku = sku };
		}

		public override string ToString()
		{
			return "Purchase: sku=" + Sku;
		}
	}
}
