using UnityEngine;

/// <summary>
/// Tween a number shown on a label.
/// </summary>

[AddComponentMenu("NGUI/Tween/Tween Number")]
public class TweenLong : UITweener
{
    public long from;
    public long to = 1;

    UILabel mLabel;
    public long currentNum;


    /// <summary>
    /// The default groups thousands, e.g. 1234567 shows as "1,234,567" under an English culture.
    /// </summary>
    public string numberFormat = "{0:N0}";

    /// <summary>
    /// Target label.
    /// </summary>

    public UILabel Label
    {
        get
        {
            // Looks on this object, then in children. With no label the tween disables itself.
            if (mLabel == null)
            {
                mLabel = GetComponent<UILabel>();

                if (mLabel == null)
                {
                    mLabel = GetComponentInChildren<UILabel>();

                    if (mLabel == null)
                    {
                        Debug.LogError("TweenNumber needs an UILabel to work with", this);
                        enabled = false;
                    }
                }
            }
            return mLabel;
        }
    }


    /// <summary>
    /// Tween's current value.
    /// </summary>
    public long value
    {
        get
        {
            return currentNum;
        }
        set
        {
            currentNum = value;
            string tex;
            if (!string.IsNullOrEmpty(numberFormat))
            {

                tex = string.Format(numberFormat, currentNum);
            }
            else
            {
                tex = currentNum.ToString();
            }
            Label.text = tex;

        }
    }

    /// <summary>
    /// Tween the value.
    /// </summary>

    protected override void OnUpdate(float factor, bool isFinished)
    {
        // Lerp works in float, so the end value is set exactly rather than taken from the lerp. In
        // between, the cast truncates.
        if (factor == 1f)
        {
            value = to;
        }
        else
        {
            value = (long)Mathf.Lerp(from, to, factor);
        }
    }

    /// <summary>
    /// Start the tweening operation.
    /// </summary>
    /// <param name="go"> the tween target. </param>
    /// <param name="speedPerSecond">speed Per second</param>
    /// <param name="targetNum">target num.</param>
    /// <returns>return a TweenNumber instance</returns> 
    public static TweenLong Begin(GameObject go, long speedPerSecond, long targetNum)
    {
        TweenLong comp = Begin<TweenLong>(go, 1);
        // Starts from the value now shown, so retargeting mid-tween does not jump.
        comp.from = comp.currentNum;
        comp.to = targetNum;

        // Long division: 0 to 1000 at 10 per second is 100 s, capped to 2 s. A change of 5 at 10
        // per second gives 0 and jumps at once.
        float duration = speedPerSecond != 0 ? Mathf.Abs((comp.to - comp.from) / speedPerSecond) : 0f;
        duration = Mathf.Min(duration, 2f);
        comp.duration = duration;
        // If the duration is 0 or less, tweening will be skipped
        // (the object will be moved to its final position instantly).
        if (duration <= 0f)
        {
            // Applies the final value immediately and stops the tween.
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
    /// <summary>
    /// Start the tweening operation.
    /// </summary>
    /// <param name="go"> the tween target. </param>
    /// <param name="duration">duration.</param>
    /// <param name="targetNum">target num.</param>
    /// <returns>return a TweenNumber instance</returns>   
    public static TweenLong Begin(GameObject go, float duration, long targetNum)
    {
        TweenLong comp = Begin<TweenLong>(go, 1);
        comp.from = comp.currentNum;
        comp.to = targetNum;
        comp.duration = duration;

        // If the duration is 0 or less, tweening will be skipped
        // (the object will be moved to its final position instantly).
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }

    public static TweenLong Begin(GameObject go, float duration, long targetNum, string numFormat)
    {
        TweenLong comp = Begin<TweenLong>(go, 1);
        comp.from = comp.currentNum;
        comp.to = targetNum;
        comp.duration = duration;
        // This format stays on the component for later Begin calls that do not set one.
        comp.numberFormat = numFormat;
        // If the duration is 0 or less, tweening will be skipped
        // (the object will be moved to its final position instantly).
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }


    /// <summary>
    /// Int arguments pick this speed overload, so Begin(go, 1, 5) means speed 1, not a one-second
    /// duration.
    /// </summary>
    public static TweenLong Begin(GameObject go, int speedPerSecond, int targetNum)
    {
        return Begin(go, (long)speedPerSecond, (long)targetNum);
    }

    public static TweenLong Begin(GameObject go, int speedPerSecond, uint targetNum)
    {
        return Begin(go, (long)speedPerSecond, (long)targetNum);
    }
}
