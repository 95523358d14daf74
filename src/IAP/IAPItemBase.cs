using UnityEngine;

namespace IAP
{
	/// <summary>
	/// One product button: its SKU, the product's info once the store is queried, and the purchase.
	/// </summary>
	public class IAPItemBase : MonoBehaviour
	{
		public IAPSKU SKU;

		public virtual IAPInfo Info { get; set; }

		protected virtual void Awake()
		{
		}

		protected bool Purchase()
		{
			return IAPInitialize.Purchase(SKU);
		}
	}
}
