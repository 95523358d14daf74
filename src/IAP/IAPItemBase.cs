using UnityEngine;

namespace IAP
{
	/// <summary>
	/// One product button. (Build skeleton; filled in by its own issue.)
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
			return false;
		}
	}
}
