// Stand-in for NGUI's UITweener and AnimationOrTween.Direction: a value animated over time in Update, with onFinished.
using System.Collections.Generic;
using UnityEngine;

namespace AnimationOrTween
{
	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}

public abstract class UITweener : MonoBehaviour
{
	public enum Style
	{
		Once,
		Loop,
		PingPong,
	}

	public static UITweener current;

	public Style style = Style.Once;
	public bool ignoreTimeScale = true;
	public float delay;
	public float duration = 1f;
	public int tweenGroup;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	bool mStarted;
	float mStartTime;
	float mDuration;
	float mAmountPerDelta = 1000f;
	float mFactor;
	List<EventDelegate> mTemp;

	public float amountPerDelta
	{
		get
		{
			if (mDuration != duration)
			{
				mDuration = duration;
				mAmountPerDelta = Mathf.Abs(duration > 0f ? 1f / duration : 1000f) * Mathf.Sign(mAmountPerDelta);
			}
			return mAmountPerDelta;
		}
	}

	public float tweenFactor
	{
		get { return mFactor; }
		set { mFactor = Mathf.Clamp01(value); }
	}

	public AnimationOrTween.Direction direction
	{
		get { return amountPerDelta < 0f ? AnimationOrTween.Direction.Reverse : AnimationOrTween.Direction.Forward; }
	}

	public Transform cachedTransform { get { return transform; } }

	void Start()
	{
		Update();
	}

	void Update()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		float time = ignoreTimeScale ? Time.realtimeSinceStartup : Time.time;
		if (!mStarted)
		{
			mStarted = true;
			mStartTime = time + delay;
		}
		if (time < mStartTime) return;
		mFactor += amountPerDelta * delta;
		if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f)
			{
				mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
				mAmountPerDelta = -mAmountPerDelta;
			}
			else if (mFactor < 0f)
			{
				mFactor = -mFactor;
				mFactor -= Mathf.Floor(mFactor);
				mAmountPerDelta = -mAmountPerDelta;
			}
		}
		if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			UITweener before = current;
			current = this;
			mTemp = onFinished;
			onFinished = new List<EventDelegate>();
			EventDelegate.Execute(mTemp);
			foreach (EventDelegate ed in mTemp)
				if (ed != null && !ed.oneShot && !onFinished.Contains(ed)) onFinished.Add(ed);
			mTemp = null;
			current = before;
		}
		else Sample(mFactor, false);
	}

	public void SetOnFinished(EventDelegate.Callback del)
	{
		EventDelegate.Set(onFinished, del);
	}

	public void RemoveOnFinished(EventDelegate del)
	{
		onFinished.Remove(del);
		if (mTemp != null) mTemp.Remove(del);
	}

	public void Sample(float factor, bool isFinished)
	{
		// The clamped factor goes straight to OnUpdate here, while NGUI first shapes it by the
		// tween's easing method and its animationCurve.
		OnUpdate(Mathf.Clamp01(factor), isFinished);
	}

	public void PlayForward()
	{
		Play(true);
	}

	public void PlayReverse()
	{
		Play(false);
	}

	public void Play(bool forward)
	{
		mAmountPerDelta = Mathf.Abs(amountPerDelta);
		if (!forward) mAmountPerDelta = -mAmountPerDelta;
		enabled = true;
		Update();
	}

	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = amountPerDelta < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	public void ResetToStart()
	{
		mStarted = false;
		mFactor = 0f;
		Sample(mFactor, false);
	}

	public virtual void SetStartToCurrentValue()
	{
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp != null && comp.tweenGroup != 0)
		{
			comp = null;
			foreach (T c in go.GetComponents<T>())
				if (c.tweenGroup == 0)
				{
					comp = c;
					break;
				}
		}
		if (comp == null) comp = go.AddComponent<T>();
		comp.mStarted = false;
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mAmountPerDelta = Mathf.Abs(comp.amountPerDelta);
		comp.style = Style.Once;
		comp.enabled = true;
		return comp;
	}
}
