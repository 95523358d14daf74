/*
 * Map-screen state that shows the infinity widget while it is active and hides it at
 * initialization and on exit; update does no work.
 */
using Prime31.StateKit;

public class MapUIStateInfinityMode : SKState<MapUIState>
{
    public override void onInitialized()
    {
        Hide();
    }

    public override void begin()
    {
        Show();
    }

    public override void update(float deltaTime)
    {
    }

    public override void end()
    {
        Hide();
    }

    private void Show()
    {
        _context.infinityWidget.cachedGameObject.SetActive(true);
    }

    private void Hide()
    {
        _context.infinityWidget.cachedGameObject.SetActive(false);
    }
}
