/*
 * Highlights whichever child a UICenterOnChild centers on. The newly centered child's TweenScale
 * plays forward, while the previous one plays back with its outline hidden. The outline of the
 * centered child appears once centering finishes.
 */
using UnityEngine;

public class TweenOnCenter : MonoBehaviour
{
    [SerializeField]
    private UICenterOnChild coc;
    private TweenScale previousCenteredTween;
    private void Awake()
    {
        coc.onCenter += OnCenterOnObject;
        coc.onFinished += OnCenterFinished;
    }

    private void OnCenterOnObject(GameObject centeredObject)
    {
        if (previousCenteredTween != null)
        {
            // SendMessage reaches a map item's HideOutLine when one is present and is ignored
            // otherwise.
            previousCenteredTween.SendMessage("HideOutLine", SendMessageOptions.DontRequireReceiver);
            previousCenteredTween.PlayReverse();
        }
        previousCenteredTween = centeredObject.GetComponent<TweenScale>();
        previousCenteredTween.PlayForward();
    }

    private void OnCenterFinished()
    {
        previousCenteredTween.SendMessage("ShowOutLine", SendMessageOptions.DontRequireReceiver);
    }


}
