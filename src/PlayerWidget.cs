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
        // Every edit writes straight through to the stored player name.
        EventDelegate.Add(PlayerNameInput.onChange, PlayrNameOnChange);
    }

    void OnEnable()
    {
        var name = GameController.PlayerName;
        PlayerNameInput.value = name;
    }

    void PlayrNameOnChange()
    {
        GameController.PlayerName = PlayerNameInput.value;
    }

}
