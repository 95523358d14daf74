using UnityEngine;
using System;


/// <summary>
/// Tracks drag momentum with spring damping and reports it through OnDragDelegate.
/// </summary>

public class UIDragSpringDelta : MonoBehaviour {
	/// <summary>
	/// Scale value applied to the drag delta. Set X or Y to 0 to disallow dragging in that direction.
	/// </summary>

	public Vector2 scale = Vector2.one;

	public UIDragObject.DragEffect dragEffect = UIDragObject.DragEffect.MomentumAndSpring;
	
	/// <summary>
	/// How much of the drag delta is added to the momentum.
	/// </summary>

	public float momentumAmount = 35f;

	/// <summary>
	/// Direction the drag will happen in (always starts out with [0, 0, 0].
	/// </summary>
	Vector2 mMomentum = Vector2.zero;

	/// <summary>
	/// Whether dragging has been started (and has not ended yet).
	/// </summary>

	bool mDragStarted = false;
    public bool smoothDragStart = true;

    public System.Action<Vector2> OnDragDelegate;

    public Vector2 currentDelta
    {
        get
        {
            return mMomentum;
        }
        set
        {
            mMomentum = value;
        }
    }

	UIRoot mRoot;

	void Start (){
        mRoot = NGUITools.FindInParents<UIRoot>(gameObject);
	}
	public void OnPress (bool isPressed)
	{
		// A new press resets the momentum, so each drag starts from rest.
		if (isPressed) mDragStarted = false;
		if (isPressed) mMomentum = Vector2.zero;
		
	}

	/// <summary>
	/// Accumulate the drag delta into the momentum.
	/// </summary>

	public void OnDrag (Vector2 delta)
	{
		// With smoothDragStart, the first drag event of a press is dropped, which swallows the
		// jump as the drag threshold is crossed.
		if ( smoothDragStart && !mDragStarted)
		{
			mDragStarted = true;
			return;
		}
		
		// Lets NGUI cancel the click once the touch has moved far enough.
		UICamera.currentTouch.clickNotification = UICamera.ClickNotification.BasedOnDelta;
		
		// Converts screen pixels to UIRoot units so the speed matches across resolutions.
		if (mRoot != null) delta *= mRoot.pixelSizeAdjustment;
		Vector2 dragMomentum = Vector2.Scale(delta, scale);

		// Scales to a 60 fps frame. At 30 fps (0.033 s) the push is doubled.
		dragMomentum *= RealTime.deltaTime / 0.0166f;
		
		// The lerp adds 67% of the scaled push. With momentumAmount 35 each event adds about 0.23
		// of the delta.
		mMomentum = Vector2.Lerp(mMomentum, mMomentum + dragMomentum * (0.01f * momentumAmount), 0.67f);
	}

	void Update ()
	{
		float delta = RealTime.deltaTime;
			// Apply spring physics if we need to
            if ( mMomentum.sqrMagnitude > 0.001 )
            {
                NGUIMath.SpringDampen(ref mMomentum, 9f, delta);
				// Listeners get the damped momentum every frame while it is noticeable.
				if ( OnDragDelegate != null ) OnDragDelegate( mMomentum );
            }
            else if ( mMomentum != Vector2.zero )
            {
                // Below the threshold, momentum snaps to zero and is reported once more so
                // listeners see the stop.
                mMomentum = Vector2.zero;
				if ( OnDragDelegate != null ) OnDragDelegate( mMomentum );
            }

		}
}
