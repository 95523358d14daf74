/*
 * Animator cutscene for losing; EventName picks which state it plays.
 */
using UnityEngine;

public class LoseCutSceneEvent : AnimatorCutSceneEvent {

}
