/// <summary>
/// Four victory types, from KillZombiesCount (0) to Infinity (3).
/// </summary>
public enum GameVictoryType
{
	KillZombiesCount,
	TimeLimited,
	ReachTargetPosition,
	Infinity
}
