/*
 * Detects one-finger swipes from the first touch. While the finger moves, _directionSwipe updates
 * whenever the position passes the minimum distances from the start point. When the touch ends,
 * the up/down and left/right delegates fire for each axis whose distance exceeds its threshold.
 * _FocusDirSwipe limits which axes are considered; with All, a diagonal swipe can fire one
 * vertical and one horizontal callback.
 */
using UnityEngine;

public class swipe_input : MonoBehaviour {
    public FocusDirSwipe _FocusDirSwipe;
    public directionSwipe _directionSwipe;
    /// <summary>
    /// Compared against Touch.position differences, so both are in screen pixels.
    /// </summary>
    public float minSwipeDistY;
    public float minSwipeDistX;
		
	public Vector2 Post;
	public Vector2 startPos;
    
    public EventDelegate onStartTouchSwip;
    public EventDelegate onSwipUp;
    public EventDelegate onSwipDown;
    public EventDelegate onSwipLeft;
    public EventDelegate onSwipRight;

    
    void Update () {
		if (Input.touchCount > 0) {
					Touch touch = Input.touches [0];

			// Direction is computed before the phase switch, so on a Began frame it still compares
			// against the previous touch's start point.
			Post = touch.position;
			if(_FocusDirSwipe == FocusDirSwipe.All || _FocusDirSwipe == FocusDirSwipe.Left_Right){
				// Horizontal checks run first, so when both axes pass, the vertical result
				// overwrites them; start (0,0), minimums 50, current (100,100) ends as up.
				if ((startPos.x + minSwipeDistX) < Post.x){ _directionSwipe = directionSwipe.right; }
				if ((startPos.x - minSwipeDistX) > Post.x){ _directionSwipe = directionSwipe.left;  }
			}
			if(_FocusDirSwipe == FocusDirSwipe.All || _FocusDirSwipe == FocusDirSwipe.Up_Down){
				if((startPos.y + minSwipeDistY) < Post.y){ _directionSwipe = directionSwipe.up;   }
				if((startPos.y - minSwipeDistY) > Post.y){ _directionSwipe = directionSwipe.down; }
			}
			switch (touch.phase) {
				case TouchPhase.Began:
						// startPos is set only here; every later phase of the touch measures from
						// it.
						startPos = touch.position;
						if(onStartTouchSwip != null) {onStartTouchSwip.Execute();}
						break;
				
						case TouchPhase.Ended:
							if(_FocusDirSwipe == FocusDirSwipe.All || _FocusDirSwipe == FocusDirSwipe.Up_Down){
								// With only the y components nonzero, the magnitude is the
								// absolute vertical distance; a distance exactly equal to the
								// minimum fires nothing.
								float swipeDistVertical = (new Vector3(0, touch.position.y, 0) - new Vector3(0, startPos.y, 0)).magnitude;
								if (swipeDistVertical > minSwipeDistY) {
									float swipeValue = Mathf.Sign (touch.position.y - startPos.y);

									if (swipeValue > 0){//up swipe
										if(onSwipUp != null) {onSwipUp.Execute();}
										Debug.Log("up");
									} else if (swipeValue < 0){//down swipe
                                        if (onSwipDown != null) { onSwipDown.Execute(); }
                                        Debug.Log("down");
                                    }
								}
							}								
							
							if(_FocusDirSwipe == FocusDirSwipe.All || _FocusDirSwipe == FocusDirSwipe.Left_Right){
								// Evaluated independently of the vertical branch, so both axes can
								// fire for the same touch.
								float swipeDistHorizontal = (new Vector3(touch.position.x, 0, 0) - new Vector3(startPos.x, 0, 0)).magnitude;
								if (swipeDistHorizontal > minSwipeDistX) {
									float swipeValue = Mathf.Sign (touch.position.x - startPos.x);
									if (swipeValue > 0){//right swipe
                                        if (onSwipRight != null) { onSwipRight.Execute(); }
                                        Debug.Log("right");
                                }
                                    else if (swipeValue < 0){//left swipe
										if(onSwipLeft != null) {onSwipLeft.Execute();}
										Debug.Log("left");
									}
								}
							}
				break;
			}
		}
	}
}
