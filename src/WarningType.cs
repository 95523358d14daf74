/// <summary>
/// No warning, or a warning on the left or the right.
/// </summary>
public enum WarningType
{
	None,
	WarningOnLeft,
	WarningOnRight
}
