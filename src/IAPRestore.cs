/*
 * Restore button: starts a restore on click and shows progress if it began.
 */
using UnityEngine;

public class IAPRestore : IAP.IAPRestoreBase
{
    protected override void Awake()
    {
        base.Awake();
    }

    void OnClick()
    {
        if (Restore())
            UIMessage.ShowProgressing();
    }
}
