/*
 * Static helpers that move UI panels in and out, either by fading their alpha or by sliding them
 * vertically, each over duration seconds. While a transition runs, the UI camera current at call
 * time is disabled. A one-shot onFinished handler re-enables it, hides the outgoing panels and
 * calls onComplete. AlphaSwitch fades out first and shows the target only afterwards, whereas
 * DropSwitch starts both slides together.
 */
using UnityEngine;

public class UIPanelSwitcher
{
    /// <summary>
    /// Length in seconds of every tween started here.
    /// </summary>
    public const float duration = 0.5f;
	/// <summary>
	/// Vertical travel of the slide transitions.
	/// </summary>
	private const float VERTICLE = 768;
	private const float HORZION = 1136;

	public static void AlphaSwitch(GameObject[] froms, GameObject to, System.Action onComplete = null)
	{
        AlphaHide(froms, 0, () =>
        {
            // Runs once the hide finishes. The show gets a delay of duration, so the target starts
            // fading in 0.5 s later and is fully shown at 1 s.
            AlphaShow(to, duration, onComplete);
        });
	}

    public static void AlphaSwitch(GameObject from, GameObject to, System.Action onComplete = null)
	{
        AlphaSwitch(new GameObject[] { from }, to, onComplete);
	}

    public static void AlphaHide(GameObject from, System.Action onComplete = null)
	{
        AlphaHide(new GameObject[] { from }, 0, onComplete);
    }

    public static void AlphaShow(GameObject to, float delay = 0, System.Action onComplete = null)
    {
        // UICamera.current may be null here; the same captured reference is re-enabled in the
        // finish handler.
        UICamera camera = UICamera.current;
        if (camera != null)
        {
            camera.enabled = false;
        }
        to.SetActive(true);
        UITweener tween = TweenAlpha.Begin(to, duration, 1f);
        tween.delay = delay;

        // Added as one-shot so it does not run again on a later tween of the same object. It
        // requires a UIPanel on to.
        EventDelegate.Add(tween.onFinished, () =>
        {
            if (camera != null)
            {
                camera.enabled = true;    
            }
            to.GetComponent<UIPanel>().Refresh();
            
            if (onComplete != null)
            {
                onComplete();
            }
        }, true);
    }

    public static void AlphaHide(GameObject[] froms, float delay, System.Action onComplete = null)
    {
        UICamera camera = UICamera.current;
        bool eventSet = false;
        
        // Inactive entries are skipped. If none are active, no tween starts, and onComplete runs
        // at once.
        for (int i = froms.Length - 1; i >= 0; i--)
        {
            if (!froms[i].activeInHierarchy)
                continue;

            if (camera != null)
            {
                camera.enabled = false;
            }
            
            UITweener tween = TweenAlpha.Begin(froms[i], duration, 0f);
            tween.delay = delay;

            // Only the first active entry's tween gets the handler, which deactivates all entries
            // and calls onComplete, so it runs once however many panels fade out.
            if (eventSet)
                continue;
            eventSet = true;
            EventDelegate.Add(tween.onFinished, () =>
            {
                if (camera != null)
                {
                    camera.enabled = true;
                }

                foreach (var g in froms)
                {
                    g.SetActive(false);
                }

                if (onComplete != null)
                {
                    onComplete();
                }
            }, true);
        }

        if (!eventSet && onComplete != null)
        {
            onComplete();
        }
    }

    public static void DropSwitch(GameObject[] froms, GameObject to, System.Action onComplete = null)
    {
        // Both slides start at once, and onComplete is attached only to the show.
        DropHide(froms, 0, null);
        DropShow(to, 0, onComplete);
	}

    public static void DropSwitch(GameObject from, GameObject to, System.Action onComplete = null)
    {
        DropSwitch(new GameObject[] { from }, to, onComplete);
    }

    public static void DropHide(GameObject from, System.Action onComplete = null)
    {
        DropHide(new GameObject[] { from }, 0, onComplete);
    }

    public static void DropShow(GameObject to, float delay = 0, System.Action onComplete = null)
    {
        UICamera camera = UICamera.current;
        if (camera != null)
        {
            camera.enabled = false;
        }
        to.SetActive(true);
        // Starts VERTICLE above the origin and slides down to it.
        to.transform.localPosition = new Vector3(0, VERTICLE, 0);
        UITweener tween = TweenPosition.Begin(to, duration, Vector3.zero);
        tween.delay = delay;

        EventDelegate.Add(tween.onFinished, () =>
        {
            // Unlike the alpha versions, onComplete runs before the camera is turned back on.
            if (onComplete != null)
            {
                onComplete();
            }
            if (camera != null)
            {
                camera.enabled = true;
            }
        }, true);
    }

    public static void DropHide(GameObject[] froms, float delay, System.Action onComplete = null)
    {
        UICamera camera = UICamera.current;
        bool eventSet = false;
        for (int i = froms.Length - 1; i >= 0; i--)
        {
            if (!froms[i].activeInHierarchy)
                continue;

            if (camera != null)
            {
                camera.enabled = false;
            }

            // Slides downward off screen, to -VERTICLE.
            UITweener tween = TweenPosition.Begin(froms[i], duration, new Vector3(0, -VERTICLE, 0));
            tween.delay = delay;

            // One handler on the first active entry deactivates all the entries. If none are
            // active, onComplete is never called, unlike in AlphaHide.
            if (!eventSet)
            {
                eventSet = true;
                EventDelegate.Add(tween.onFinished, () =>
                {
                    if (onComplete != null)
                    {
                        onComplete();
                    }
                    if (camera != null)
                    {
                        camera.enabled = true;
                    }

                    foreach (var g in froms)
                    {
                        g.SetActive(false);
                    }
                }, true);
            }
            
        }
    }
}
