using UnityEngine;

/// <summary>
/// Safe house.
/// </summary>
public class SafeHouse : MonoBehaviour
{
    /// <summary>
    /// If check == ture, it will activate the behavior about safeHouse, otherwise stop.
    /// </summary>
    [SerializeField]
    bool handleEnemy = true;

    /// <summary>
    /// Called when the object's trigger collider hit.
    /// </summary>
    /// <param name="other">Hit collider.</param>
    void OnTriggerEnter (Collider other)
    {
        BehaviorDamageHandler behaviorDamageHandler;

        // Only colliders registered with the gaming manager react; any other collider entering the
        // trigger is ignored.
        if (GamingManager.Instance.ColliderBehaviorHandlers.TryGetValue (other, out  behaviorDamageHandler)) {
            behaviorDamageHandler.EnteredSafeHouse (handleEnemy);
        }
    }
}
