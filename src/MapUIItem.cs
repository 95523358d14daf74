/*
 * Map entry for normal chapters. It turns on one star toggle per earned star and keeps them
 * current through the player map's change event. Maps beyond the next unlockable one are hidden,
 * and clicks on them are ignored.
 */
using UnityEngine;

public class MapUIItem : AbstractMapUIItem
{
    [SerializeField]
    private UIToggle[] starsToggle;

    private void OnEnable()
    {
        // Only maps up to one past the chapter's unlock index are shown: with index 4, maps 1 to 5
        // appear and map 6 is hidden. The check is skipped until SetData has run.
        if(mapModel != null)
            activeWidget.alpha = mapModel.UnLockIndex <= GameController.ChapterUnlockIndex[mapModel.Chapter].CurrentUnlockIndex + 1 ? 1 : 0;
    }

    public override void SetData(GameMapModel m ,System.Action<GameMapModel> onClick)
    {
        // Stops following the map it showed before, if any.
        if (mapModel != null)
        {
            mapModel.PlayerMap.OnMapValueChanged -= ShowStarts;
        }
        base.SetData(m,onClick);
        m.PlayerMap.OnMapValueChanged += ShowStarts;
        ShowStarts(m.PlayerMap);
    }

    private void OnDestroy()
    {
        if (mapModel != null)
        {
            mapModel.PlayerMap.OnMapValueChanged -= ShowStarts;
        }
    }

    private void ShowStarts(PlayerMapModel pm)
    {
        for (int i = 0; i < starsToggle.Length; i++)
        {
            // Toggle i is on when i is below the value, so 2 stars turn on the first two toggles.
            starsToggle[i].value = i < pm.MapValue;
        }
    }

    protected override void OnClick()
    {
        // Hidden, locked entries swallow clicks.
        if (activeWidget.alpha != 1)
            return;
        base.OnClick();
    }
}
