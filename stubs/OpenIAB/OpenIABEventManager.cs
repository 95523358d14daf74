// Stand-in for OpenIAB's OpenIABEventManager: billing and the inventory answer at once; purchase answers wait in a
// queue and are raised as its events in the next Update.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace OnePF
{
	public class OpenIABEventManager : MonoBehaviour
	{
		public static event Action billingSupportedEvent;
		/// <summary>
		/// Nothing in this stub ever raises billingNotSupported, the query or consume failure
		/// events, or any restore event.
		/// </summary>
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<Inventory> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<Purchase> purchaseSucceededEvent;
		public static event Action<int, string> purchaseFailedEvent;
		public static event Action<Purchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;
		public static event Action<string> transactionRestoredEvent;
		public static event Action<string> restoreFailedEvent;
		public static event Action restoreSucceededEvent;

		internal static OpenIABEventManager instance;
		static readonly Queue<Action> pending = new Queue<Action>();

		// A new manager drops answers meant for one that is gone.
		void Awake()
		{
			instance = this;
			pending.Clear();
		}

		void Update()
		{
			for (int n = pending.Count; n > 0; n--)
			{
				pending.Dequeue()();
			}
		}

		internal static void OnBillingSupported()
		{
			if (billingSupportedEvent != null) billingSupportedEvent();
		}

		internal static void OnQueryInventorySucceeded(Inventory inventory)
		{
			if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(inventory);
		}

		internal static void OnPurchaseSucceeded(Purchase purchase)
		{
			pending.Enqueue(() => { if (purchaseSucceededEvent != null) purchaseSucceededEvent(purchase); });
		}

		internal static void OnPurchaseFailed(int errorCode, string errorMessage)
		{
			pending.Enqueue(() => { if (purchaseFailedEvent != null) purchaseFailedEvent(errorCode, errorMessage); });
		}

		internal static void OnConsumePurchaseSucceeded(Purchase purchase)
		{
			pending.Enqueue(() => { if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(purchase); });
		}
	}
}
