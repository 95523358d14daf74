/*
 * A UI state whose initialization and both animations do nothing.
 */
using UnityEngine;

public class EmptyUIState : UIState
{

    public override void onInitialized()
    {
    }

    protected override void BeginAnimation()
    {
	}

    protected override void EndAnimation()
    {
	}
}
