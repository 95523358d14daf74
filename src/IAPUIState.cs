/// <summary>
/// The store screen. (Build skeleton; filled in by its own issue.)
/// </summary>
public class IAPUIState : UIState
{
}
