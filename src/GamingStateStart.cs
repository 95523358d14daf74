/*
 * Entry state for a match: it starts the recording, resets GamingManager and its result data, and
 * hides the gaming UI; reason then moves straight on to the start cutscene.
 */
using UnityEngine;

public class GamingStateStart : Prime31.StateKit.SKState<GamingManager> {

    public override void onInitialized() {
        base.onInitialized();
    }
    public override void begin() {
        EveryplayManager.StartRecording();
        _context.Reset();
        _context.ResetResultData();
        GamingManager.Instance.ShouldShowGamingUI = false;
    }

    public override void reason() {
        _machine.changeState<GamingStateStartCutScene>();
    }

    public override void update(float deltaTime) {

    }

    public override void end() {
        base.end();
    }
}
