/*
 * Map-screen state for normal chapters. On entry it shows the normal widget and, for each visible
 * chapter table, centers the list on one map entry, found by the three-digit name that
 * AbstractMapUIItem.SetData gives it.
 */
using Prime31.StateKit;
using UnityEngine;

public class MapUIStateNormalMode : SKState<MapUIState>
{

    public override void onInitialized()
    {
        Hide();
    }

    public override void update(float deltaTime)
    {
    }

    public override void begin()
    {
        Show();
        for (int i = 0; i < _context.chapterTables.Length; i++)
        {
            var table = _context.chapterTables[i];
            if (!table.transform.gameObject.activeInHierarchy)
                continue;
            ChapterUnlockIndexModel m = null;
            // Chapters are keyed by the table's parent name; a table whose parent has no unlock
            // record is skipped.
            if (GameController.ChapterUnlockIndex.TryGetValue(table.transform.parent.name, out m))
            {
                int lockIndex = 1;
                // In other chapters the list centers on the next map to unlock, so unlock index 4
                // gives "005"; in the chapter just played it centers on the played map.
                if (GameController.CurrentPlayingGameMap == null || GameController.CurrentPlayingGameMap != null && GameController.CurrentPlayingGameMap.Chapter != m.Chapter)
                {
                    lockIndex = m.CurrentUnlockIndex;
                    lockIndex++;
                }
                else
                {
                    lockIndex = GameController.CurrentPlayingGameMap.UnLockIndex;
                }
                string indexString = string.Format("{0:d3}", lockIndex);
                Transform centerTrans = table.transform.FindChild(indexString);

                _context.CenterOn(centerTrans);
            }
        }
    }

    public override void end()
    {
        Hide();
    }

    private void Show()
    {
        _context.normalWidget.cachedGameObject.SetActive(true);
    }

    private void Hide()
    {
        _context.normalWidget.cachedGameObject.SetActive(false);
    }
}
