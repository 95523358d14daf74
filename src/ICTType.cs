/// <summary>
/// Three modes, Once, Loop and Idle, numbered 0 to 2.
/// </summary>
public enum ICTType
{
	Once,
	Loop,
	Idle
}
