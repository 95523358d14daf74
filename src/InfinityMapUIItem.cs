using UnityEngine;

public class InfinityMapUIItem : AbstractMapUIItem
{
    [SerializeField]
    private UILabel bestScore;

    public override void SetData(GameMapModel m, System.Action<GameMapModel> onClick)
    {
        base.SetData(m,onClick);
        // Follows later value changes and shows the current value once now.
        m.PlayerMap.OnMapValueChanged += ShowMapValue;
        ShowMapValue(m.PlayerMap);
    }

    private void ShowMapValue(PlayerMapModel pm)
    {
        bestScore.text = pm.MapValue.ToString();
    }
}
