/// <summary>
/// Map IDs; each is the ID of a GameMap row and the name of the level scene.
/// </summary>
public enum GameMap
{
	Map01,
	Map02,
	Map03,
	Map04,
	Map05,
	Map06,
	Infinity01,
	Infinity02
}
