using UnityEngine;

namespace IAP
{
	/// <summary>
	/// The list of product buttons. (Build skeleton; filled in by its own issue.)
	/// </summary>
	public abstract class IAPItemsBase : MonoBehaviour
	{
		protected virtual void Awake()
		{
		}

		protected virtual void OnEnable()
		{
		}

		protected virtual void OnDestory()
		{
		}

		protected abstract void QueryInventoryFinished(bool success, string error);

		protected abstract void PurchaseFinished(bool success, int code, string error, IAPItemBase item);

		protected abstract void RestoreFinished(bool success, string error);

		protected abstract void TransactionRestored(IAPItemBase item);
	}
}
