/*
 * Turns a released touch into a left or right swipe when its total horizontal travel passes the
 * threshold. It then runs the matching NGUI event delegates.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISwipe : UIWidgetContainer
{

	
    public static UISwipe current;

    public List<EventDelegate> onSwipeLeft = new List<EventDelegate>();
    public List<EventDelegate> onSwipeRight = new List<EventDelegate>();

    public float swipeThreadHold = 50;


    float pixAdjustMent = 1;
    void Start()
    {
        pixAdjustMent = UIRoot.GetPixelSizeAdjustment(gameObject);
    }
    void OnPress( bool isPress )
    {
        // Acts only on release. The current check blocks swipes started from inside a running
        // handler.
        if (!isPress && current == null && enabled)
        {
            Vector2 delta = UICamera.currentTouch.totalDelta;
            // Scaling by the UIRoot pixel adjustment compares the threshold in UI units rather
            // than screen pixels.
            delta *= pixAdjustMent;
            if ( delta.x < -swipeThreadHold )
            {
                // current exposes the source to the handlers only while they run.
                current = this;
                EventDelegate.Execute(onSwipeLeft);
                current = null;
            }
            else if ( delta.x > swipeThreadHold )
            {
                current = this;
                EventDelegate.Execute(onSwipeRight);
                current = null;
            }
        }
    }
}
