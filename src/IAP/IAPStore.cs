/*
 * Two store values; Undefined is 0 and so the default.
 */
namespace IAP
{
	public enum IAPStore
	{
		Undefined,
		ChinaTelecom
	}
}
