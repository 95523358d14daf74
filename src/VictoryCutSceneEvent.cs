/*
 * Animator cutscene for victory; EventName picks which state it plays.
 */
using UnityEngine;

public class VictoryCutSceneEvent : AnimatorCutSceneEvent {

}
