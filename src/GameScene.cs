/// <summary>
/// Two scenes by name, UI and EmptyScene, valued 0 and 1.
/// </summary>
public enum GameScene
{
	UI,
	EmptyScene
}
