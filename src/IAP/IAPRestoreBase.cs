using UnityEngine;

namespace IAP
{
	/// <summary>
	/// The restore button. (Build skeleton; filled in by its own issue.)
	/// </summary>
	public class IAPRestoreBase : MonoBehaviour
	{
		protected virtual void Awake()
		{
		}

		protected bool Restore()
		{
			return false;
		}
	}
}
