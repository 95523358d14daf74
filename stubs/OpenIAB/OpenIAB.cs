// Stand-in for OpenIAB's billing service: answers through OpenIABEventManager (purchases on a later frame); every purchase fails as unpaid unless a test calls PayNextPurchase (test-only).
using UnityEngine;
using System.Collections.Generic;
using System.Text.Json;

namespace OnePF
{
	public static class OpenIAB
	{
		public const int UNPAID = -1;
		static bool payNext;

		public static GameObject EventManager
		{
			get { return OpenIABEventManager.instance == null ? null : OpenIABEventManager.instance.gameObject; }
		}

		// Test-only: the next purchaseProduct/purchaseSubscription succeeds with a Purchase for its sku.
		public static void PayNextPurchase()
		{
			payNext = true;
		}

		public static void mapSku(string sku, string storeName, string storeSku)
		{
			Debug.Log(string.Format("[OpenIAB] mapSku {0} -> {1}:{2}", sku, storeName, storeSku));
		}

		public static void init(Options options)
		{
			Debug.Log("[OpenIAB] init " + string.Join(",", options.prefferedStoreNames));
			// Billing is reported as supported at once, inside this call and whatever the options
			// hold, while OpenIAB reports it later, when the store's callback arrives.
			OpenIABEventManager.OnBillingSupported();
		}

		public static void unbindService()
		{
			Debug.Log("[OpenIAB] unbindService");
		}

		public static void queryInventory(string[] skus)
		{
			Debug.Log("[OpenIAB] queryInventory " + string.Join(",", skus));
			// Every query reports no owned purchases, and each sku comes back with its own sku as
			// its title and with an empty description and price, unlike a store's answer.
			Inventory inventory = new Inventory("{\"purchaseMap\":[],\"skuMap\":[]}");
			foreach (string sku in skus)
			{
				inventory.AddSkuDetails(new SkuDetails(JsonSerializer.Serialize(new { sku = sku, title = sku, description = "", price = "" })));
			}
			OpenIABEventManager.OnQueryInventorySucceeded(inventory);
		}

		public static void purchaseProduct(string sku, string developerPayload)
		{
			purchase(sku);
		}

		public static void purchaseSubscription(string sku, string developerPayload)
		{
			purchase(sku);
		}

		static void purchase(string sku)
		{
			Debug.Log(string.Format("[OpenIAB] purchase {0} ({1})", sku, payNext ? "paid" : "unpaid"));
			if (payNext)
			{
				payNext = false;
				OpenIABEventManager.OnPurchaseSucceeded(Purchase.CreateFromSku(sku));
			}
			else
			{
				OpenIABEventManager.OnPurchaseFailed(UNPAID, "unpaid");
			}
		}

		public static void consumeProduct(Purchase purchase)
		{
			Debug.Log("[OpenIAB] consumeProduct " + purchase.Sku);
			OpenIABEventManager.OnConsumePurchaseSucceeded(purchase);
		}
	}

	public static class OpenIAB_ChinaTelecom
	{
		public const string STORE = "ChinaTelecom";
	}

	public static class OpenIAB_Android
	{
		public const string STORE_GOOGLE = "com.google.play";
	}

	public enum OptionsVerifyMode
	{
		VERIFY_SKIP = 1,
		VERIFY_ONLY_KNOWN = 2
	}

	public class Options
	{
		public string[] prefferedStoreNames = new string[0];
		public OptionsVerifyMode verifyMode;
		public Dictionary<string, string> storeKeys = new Dictionary<string, string>();
	}
}
