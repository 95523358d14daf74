/// <summary>
/// The store screen. It opens over the screen it was called from, and back returns there.
/// </summary>
public class IAPUIState : UIState
{
	public void OnBackButtonClicked()
	{
		_machine.changeToPreviousState();
	}
}
