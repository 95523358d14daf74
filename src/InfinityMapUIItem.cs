/*
 * Map entry for infinity mode. It shows the map's stored value as the best score and keeps that
 * label current by subscribing to the player map's change event.
 */
using UnityEngine;

public class InfinityMapUIItem : AbstractMapUIItem
{
    [SerializeField]
    private UILabel bestScore;

    public override void SetData(GameMapModel m, System.Action<GameMapModel> onClick)
    {
        // Stops following the map it showed before, if any.
        if (mapModel != null)
        {
            mapModel.PlayerMap.OnMapValueChanged -= ShowMapValue;
        }
        base.SetData(m,onClick);
        m.PlayerMap.OnMapValueChanged += ShowMapValue;
        ShowMapValue(m.PlayerMap);
    }

    private void OnDestroy()
    {
        // Unsubscribes so the player map stops calling back into a destroyed item.
        if (mapModel != null)
        {
            mapModel.PlayerMap.OnMapValueChanged -= ShowMapValue;
        }
    }

    private void ShowMapValue(PlayerMapModel pm)
    {
        bestScore.text = pm.MapValue.ToString();
    }
}
