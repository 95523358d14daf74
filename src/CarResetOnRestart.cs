/*
 * Brings the handler's object back when the game enters the revive state, by reactivating the
 * GameObject and calling the handler's Reset.
 */
using UnityEngine;

public class CarResetOnRestart : MonoBehaviour {
    private Vector3 startPos;
    private CarBehaviorDamageHandler handler;

    void Start() {
        handler = GetComponent<CarBehaviorDamageHandler>();
        // Read in Start because the handler fills m_Transform during its own Awake.
        startPos = handler.m_Transform.position;
        GamingManager.Instance.Machine.onStateChanged += OnGamingStateChanged;
    }

    void OnGamingStateChanged() {
        if (GamingManager.Instance.Machine.currentState is GamingStateRevive) {
            handler.m_GameObject.SetActive(true);
            handler.Reset();
        }
    }
}
