/*
 * Callbacks a store reports to each listener: inventory query results, purchase results, each
 * restored transaction, and the end of a restore.
 */
using System.Collections.Generic;

namespace IAP
{
	public interface IIAPEvent
	{
		void OnQueryInventorySucceeded(List<IAPInfo> infos);

		void OnQueryInventoryFailed(string error);

		void OnPurchaseSucceeded(IAPInfo info);

		void OnPurchaseFailed(IAPInfo info, int errorCode, string errorMessage);

		void OnTransactionRestored(IAPInfo info);

		void OnRestoreSucceeded();

		void OnRestoreFailed(string error);
	}
}
