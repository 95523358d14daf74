using UnityEngine;

/// <summary>
/// Helper class to clean up the Messenger's internal eventTable when switching scenes.
/// </summary>
public sealed class MessengerHelper : MonoBehaviour 
{
    void Awake()
    {
        // Survives scene loads, so a single helper stays alive for the whole session.
        DontDestroyOnLoad(gameObject);
    }

    public void OnLevelWasLoaded(int level)
    {
        // remove all event references that have been cached to prevent errors on scene change
        Messenger.Cleanup();
    }
}
