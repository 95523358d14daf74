/*
 * Registers with IAPInitialize when created and leaves on destroy, so it hears store results even
 * while disabled. Each store callback becomes one of four abstract hooks that a subclass fills in.
 * The hook gets the child item whose SKU matches, or null when no child matches.
 */
using System.Collections.Generic;
using UnityEngine;

namespace IAP
{
	/// <summary>
	/// The list of product buttons: hears the store through IAPInitialize and shows the child item of
	/// each visible product.
	/// </summary>
	public abstract class IAPItemsBase : MonoBehaviour, IIAPEvent
	{
		protected virtual void Awake()
		{
			IAPInitialize.IEvents.Add(this);
		}

		protected virtual void OnEnable()
		{
			if (IAPInitialize.IsReady)
			{
				// Enabling after the query has finished replays the last visible list, so items
				// show without a new query.
				OnQueryInventorySucceeded(IAPInitialize.visible);
			}
		}

		protected virtual void OnDestory()
		{
			IAPInitialize.IEvents.Remove(this);
		}

		/// <summary>
		/// Unity calls OnDestroy, which forwards to the virtual OnDestory that subclasses override.
		/// </summary>
		void OnDestroy()
		{
			OnDestory();
		}

		protected abstract void QueryInventoryFinished(bool success, string error);

		protected abstract void PurchaseFinished(bool success, int code, string error, IAPItemBase item);

		protected abstract void RestoreFinished(bool success, string error);

		protected abstract void TransactionRestored(IAPItemBase item);

		private IAPItemBase Find(IAPInfo info)
		{
			foreach (IAPItemBase item in GetComponentsInChildren<IAPItemBase>(true))
			{
				if (item.SKU == info.SKU)
				{
					return item;
				}
			}
			return null;
		}

		public void OnQueryInventorySucceeded(List<IAPInfo> infos)
		{
			foreach (IAPItemBase item in GetComponentsInChildren<IAPItemBase>(true))
			{
				IAPInfo info = infos.Find(i => i.SKU == item.SKU);
				// An item is shown only when the store listed its SKU and it is not an owned
				// non-consumable. An unlisted item is hidden and keeps its old Info.
				item.gameObject.SetActive(info != null && !(info.NonConsumable && info.IsOwned));
				if (info != null)
				{
					item.Info = info;
				}
			}
			QueryInventoryFinished(true, null);
		}

		public void OnQueryInventoryFailed(string error)
		{
			QueryInventoryFinished(false, error);
		}

		public void OnPurchaseSucceeded(IAPInfo info)
		{
			PurchaseFinished(true, 0, null, Find(info));
		}

		public void OnPurchaseFailed(IAPInfo info, int errorCode, string errorMessage)
		{
			PurchaseFinished(false, errorCode, errorMessage, Find(info));
		}

		public void OnTransactionRestored(IAPInfo info)
		{
			// Only what is kept for good comes back; a consumed pack was given when it was bought.
			if (info.NonConsumable)
			{
				TransactionRestored(Find(info));
			}
		}

		public void OnRestoreSucceeded()
		{
			RestoreFinished(true, null);
		}

		public void OnRestoreFailed(string error)
		{
			RestoreFinished(false, error);
		}
	}
}
