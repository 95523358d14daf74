using System;

/// <summary>
/// What a mission is about: the map, the kind of task and the name of its target. MissionModel
/// keys its saved progress by these three.
/// </summary>
[System.Serializable]
public class BaseMissionModel
{
	public GameMap Map;
	public string Type = string.Empty;
	public string SpecifyName = string.Empty;

	public bool isCompleted;

	/// <summary>
	/// Called when the mission becomes completed.
	/// </summary>
	public Action<BaseMissionModel> OnComplete;
}
