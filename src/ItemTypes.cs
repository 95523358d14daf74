/// <summary>
/// The three gun types come first, so (int)type indexes the equipped gun slots.
/// </summary>
public enum ItemTypes
{
	SniperRifle = 0,
	SecondaryGun = 1,
	RPG = 2,
	Tullet,
	Item
}
