/*
 * Rotates a planet so that a chosen child point faces the pawn, and lets the player spin the
 * planet by dragging. Setting CurrentTarget rotates straight to the target, or, when the tween's
 * value is not identity, first replays the tween and rotates once it finishes. Releasing a drag
 * replays the tween after a 3-second delay, and pressing stops it.
 */
using UnityEngine;

public class PlanetView : MonoBehaviour
{
    private GameObject planetGameObject, pawnGameObject;
    [SerializeField]
    private Transform pawnTransform, planetTransform, cameraTransform;
    [SerializeField]
    private UIDragSpringDelta drag;
    [SerializeField]
    private TweenRotation tween;
    private Transform currentTarget;
    private EventDelegate ed;
    public Transform CurrentTarget
    {
        get { return currentTarget; }
        // Setting the same target again does nothing.
        set { if (currentTarget != value)
        {
            
            currentTarget = value;
            if (tween.value != Quaternion.identity)
            {
                // Registers a one-time finish callback; RotateToCurrentTarget removes it after
                // rotating.
                ed =EventDelegate.Set(tween.onFinished,RotateToCurrentTarget);
                // Here the tween starts at once, unlike the 3-second delay after a drag release.
                tween.delay = 0;
                PlayBackTween();
            }
            else
            {
                RotateTo(currentTarget);
            }
        } }
    }

    private void Awake()
    {
        planetGameObject = planetTransform.gameObject;
        pawnGameObject = pawnTransform.gameObject;
        drag.OnDragDelegate += OnDragPlanet;
        UIEventListener.Get(drag.gameObject).onPress += OnPressDrag;
    }

    private void Update()
    {
    }

    public void Show(string id)
    {
        // The target is looked up by name under the planet; an unknown id is logged and ignored.
        Transform t = planetTransform.Find(id);
        if (t == null)
        {
            Debug.LogError(id+" null");
            return;
        }
        CurrentTarget = t;

    }

    private void RotateToCurrentTarget()
    {
        RotateTo(CurrentTarget);
        tween.RemoveOnFinished(ed);
    }

    private void RotateTo(Transform target)
    {
        // This rotation turns the target's local direction onto the direction from the planet to
        // the pawn.
        var r = Quaternion.FromToRotation(target.localPosition, pawnTransform.position - planetTransform.position);
        iTween.RotateTo(planetGameObject, iTween.Hash("rotation", r.eulerAngles, "islocal", false, "time", 0.5f, "easetype", iTween.EaseType.easeInOutSine));

        // The pawn hops up to local y 10 in 0.3 s, then the second move, starting at 0.35 s,
        // brings it down to y 5.
        iTween.MoveTo(pawnGameObject, iTween.Hash("position", new Vector3(0, 10, -15), "islocal", true, "orienttopath", true, "time", 0.3f, "easetype", iTween.EaseType.easeInOutSine));
        iTween.MoveTo(pawnGameObject, iTween.Hash("position", new Vector3(0, 5, -15), "islocal", true, "orienttopath", true, "delay", 0.35f, "time", 0.3f, "easetype", iTween.EaseType.easeInOutSine));
    }

    private void OnDragPlanet(Vector2 delta)
    {
        // Horizontal drag spins the planet about world y, and vertical drag spins it about world
        // x.
        tween.cachedTransform.Rotate(new Vector3(delta.y, -delta.x, 0), Space.World);
    }

    private void OnPressDrag(GameObject go, bool state)
    {
        if(!state)
        {
            tween.delay = 3f;
            PlayBackTween();
        }
        else
        {
            tween.enabled = false;
        }
    }

    private void PlayBackTween()
    {
          // The tween starts from wherever the drag left the planet.
          tween.from = tween.cachedTransform.localEulerAngles;
          tween.ResetToBeginning();
          tween.PlayForward();
    }
}
