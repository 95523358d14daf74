/*
 * Binds a UIInput to GameController.PlayerName in both directions: enabling fills the field, and
 * each edit writes it back. If no input is assigned, it uses the UIInput on this object.
 */
using UnityEngine;

public class PlayerWidget : MonoBehaviour
{
    public UIInput PlayerNameInput;
    void Awake()
    {
        if (PlayerNameInput == null)
        {
            PlayerNameInput = GetComponent<UIInput>();
        }
        EventDelegate.Add(PlayerNameInput.onChange, PlayrNameOnChange);
    }

    void OnEnable()
    {
        PlayerNameInput.value = GameController.PlayerName;
    }

    void PlayrNameOnChange()
    {
        GameController.PlayerName = PlayerNameInput.value;
    }

}
