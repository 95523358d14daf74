/// <summary>
/// Four ad placements: game launch, pause screen, after death, game result.
/// </summary>
public enum ADPlaceMent
{
	game_launch,
	pause_screen,
	after_death,
	game_result
}
