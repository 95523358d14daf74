/*
 * Passes straight through: entering this state immediately switches the machine to the main menu.
 */
using UnityEngine;
using Prime31;

public class LoginUIState : UIState
{
    public GameObject FreeButton;
    public GameObject FBButton;
    public UIInput input;
    public LoginUIState()
    {
    }

    private void ChangePanel()
    {
        _machine.changeState<MainMenuUIState>(true);
    }

    public override void begin()
    {
        base.begin();
        ChangePanel();
    }

}
