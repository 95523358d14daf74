using UnityEngine;
using System;

/// <summary>
/// This script provides an easy way to fade to or from a color.
/// May only be used on one object at a time.
/// </summary>
public class CameraFade : MonoBehaviour
{
    /// <summary>
    /// The default duration of the fade in seconds.
    /// Should be greater than 0.
    /// </summary>
    public float fadeDuration = 1f;
    public int guiDepth = -1000;
    /// <summary>
    /// The alpha value the fade starts with.
    /// </summary>
    public float startAlpha = 0.0f;

    /// <summary>
    /// The texture drawn over the screen. Defaults to black.
    /// </summary>
    public Texture2D fadeTexture;
    /// <summary>
    /// Fading Into Scene.
    /// </summary>
    public bool fadeIntoScene = false;

    private float currentAlpha; //the texture's alpha value between 0 and 1
    private float currentDuration;
    private float targetAlpha;
    private float alphaDifference;
    private int fadeDirection = -1; //direction to fade: in = -1 or out = 1
    private Action onFadeComplete;


    /// <summary>
    /// Fades alpha down from 'from' to 'to', where 1 is fully covered. The step size is the clamped
    /// gap, so from 1 to 0 over 2 s removes 0.5 alpha per second. If from is not above to, the gap
    /// is 0 and OnGUI treats the fade as already done.
    /// </summary>
    public void FadeIn(float duration, float from, float to, Action onComplete)
    {
        currentAlpha = from;
        currentDuration = duration;
        targetAlpha = to;
        alphaDifference = Mathf.Clamp01(currentAlpha - targetAlpha);

        this.onFadeComplete = onComplete;

        fadeDirection = -1;
        enabled = true;
    }

    public void FadeIn(float duration, float to, Action onComplete)
    {
        // Starts from the alpha now on screen, so a fade can reverse part way without a jump.
        FadeIn(duration, currentAlpha, to, onComplete);
    }

    public void FadeIn()
    {
        FadeIn(this.fadeDuration, 0, null);
    }

    public void FadeIn(Action onComplete)
    {
        FadeIn(this.fadeDuration, 0, onComplete);
    }

    public void FadeIn(float duration, Action onComplete)
    {
        FadeIn(duration, 0, onComplete);
    }

    public void FadeOut(float duration, float from, float to, Action onComplete)
    {
        currentAlpha = from;
        currentDuration = duration;
        targetAlpha = to;
        alphaDifference = Mathf.Clamp01(targetAlpha - currentAlpha);

        this.onFadeComplete = onComplete;

        fadeDirection = +1;
        enabled = true;
    }

    public void FadeOut()
    {
        FadeOut(this.fadeDuration, 1, null);
    }

    public void FadeOut(Action onComplete)
    {
        FadeOut(this.fadeDuration, 1, onComplete);
    }

    public void FadeOut(float duration, Action onComplete)
    {
        FadeOut(duration, 1, onComplete);
    }

    public void FadeOut(float duration, float to, Action onComplete)
    {
        FadeOut(duration, this.currentAlpha, to, onComplete);
    }

    public static CameraFade Instance
    {
        get
        {
            return Singleton<CameraFade>.Instance;
        }
    }

    public void Awake()
    {
        if (this.fadeTexture == null)
        {
            // A 1x1 texture is stretched over the whole screen. Apply uploads the pixel so it
            // draws.
            fadeTexture = new Texture2D(1, 1);
            fadeTexture.SetPixel(0, 0, Color.black);
            fadeTexture.Apply();
        }

        // With fadeIntoScene the scene opens at startAlpha and fades to 0 over fadeDuration.
        currentAlpha = startAlpha;

        if ( fadeIntoScene) {
            FadeIn();
        }
    }

    public void OnGUI()
    {
        //only work on ONE fade at a time
        if ((fadeDirection == -1 && currentAlpha > targetAlpha) ||  //fading in 
             (fadeDirection == +1 && currentAlpha < targetAlpha))  //fading out
        {
            // Uses NGUI's RealTime rather than game time, one step a frame on its repaint event
            // (OnGUI also runs for layout and input). The clamp keeps an overshooting last frame
            // inside 0..1.
            if (Event.current.type == EventType.Repaint)
            {
                currentAlpha += fadeDirection * alphaDifference * (RealTime.deltaTime / currentDuration);
            }
            currentAlpha = Mathf.Clamp01(currentAlpha);
        }
        else
        {
            // The callback runs once; it is cleared first, so it may start another fade.
            if (onFadeComplete != null)
            {
                Action complete = onFadeComplete;
                onFadeComplete = null;
                complete();
            }


            // Only a fully clear screen disables the component. After a fade out it stays enabled
            // so the overlay keeps drawing.
            if (currentAlpha == 0)
            {
                enabled = false;
                return;
            }
        }


        if (currentAlpha > 0)
        {
            GUI.depth = guiDepth;
            // The tint is restored so GUI drawn after this is not faded too.
            Color oldColor = GUI.color;
            GUI.color = new Color(1f, 1f, 1f, currentAlpha);
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeTexture);
            GUI.color = oldColor;
        }
    }
}
