/*
 * Base for the UI screens run by UIController's state machine. begin activates the object, fades
 * its panel in, plays its background music, and shows or hides the ad banner according to ShowAd;
 * end fades the panel out.
 */
using UnityEngine;
using Lanbenex;

public class UIState : Lanbenex.MonoState<UIController>
{
	protected GameObject _gameObject;
	protected Transform _transform;
	protected bool isShowed;
	public AudioClip BGMAudio;
	public bool ShowAd = true;
	protected UIPanel panel;
	protected TweenAlpha tweenAlpah;


	public override void onInitialized()
	{
		base.onInitialized();
		
		_gameObject = gameObject;
		_transform = transform;
		
		panel = GetComponent<UIPanel>();
		
		if (panel != null)
		{
			// Starts a 0.3 s tween towards alpha 0, and its finish callback deactivates the object
			// once it is fully transparent, so each screen starts hidden.
			tweenAlpah = TweenAlpha.Begin(_gameObject, 0.3f, 0f);
			EventDelegate.Add(tweenAlpah.onFinished, OnAnimationCompleted);
		}
	}
	
	public override void begin ()
	{
		base.begin ();
		
		BeginAnimation();
		
		PlayBGM();
				
		if (AdManager.instance != null)
		{
			if (ShowAd)
			{
				AdManager.instance.show();
			}
			else
			{
				AdManager.instance.hide();
			}
		}
	}
	
	public override void end ()
	{
		base.end ();
		
		EndAnimation();
	}
	
	protected virtual void BeginAnimation()
	{
		_gameObject.SetActive(true);
		tweenAlpah.Play(false);
	}
	
	protected virtual void PlayBGM()
	{
		if (BGMAudio != null)
		{
			AudioController.PlayBGM(this.BGMAudio);
		}
	}
	
	protected virtual void EndAnimation()
	{
		tweenAlpah.Play(true);
	}
	
	protected virtual void OnAnimationCompleted()
	{
		// Play(true) runs the tween back to 0, so the object is deactivated after a fade-out but
		// stays active after a fade-in.
		_gameObject.SetActive(tweenAlpah.value > 0);
	}
	
	public override void update(float deltaTime)
	{
	}
}
