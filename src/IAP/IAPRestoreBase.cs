using UnityEngine;

namespace IAP
{
	/// <summary>
	/// The restore button.
	/// </summary>
	public class IAPRestoreBase : MonoBehaviour
	{
		protected virtual void Awake()
		{
		}

		protected bool Restore()
		{
			return IAPInitialize.Restore();
		}
	}
}
