/*
 * Empty result-screen state; its update override does no work.
 */
using UnityEngine;
using Prime31.StateKit;

class GameResultUIStop : SKState<GameOverUIState>
{
    public override void update(float deltaTime)
    {

    }
}
