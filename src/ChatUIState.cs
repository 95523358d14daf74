/*
 * UI state that shows the current map's chat text on entry, restarts the typewriter effect if one
 * is assigned, and starts the game when continue is pressed.
 */
using UnityEngine;

public class ChatUIState : UIState
{
    [SerializeField]
    private UILabel label;
    [SerializeField]
    private TypewriterEffect effect;

    public override void onInitialized()
    {
        base.onInitialized();
    }

    public override void begin()
    {
        label.text = GameController.CurrentPlayingGameMap.Chat;
        if(effect != null)
        {
            effect.ResetToBeginning();
        }
        base.begin();
    }

    public override void end()
    {
        base.end();
        label.text = string.Empty;
    }

    public void OnContinueButtonClicked()
    {
        // Clicks are ignored unless this state is the active one.
        if (isActived)
        {
            GameController.StartTheGame();
            _machine.changeState<EmptyUIState>(true);
        }
            
    }
}
