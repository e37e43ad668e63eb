/*
 * Turns EasyTouch swipes into two static events, Up and Down. Any swipe with an upward part (Up,
 * UpLeft, UpRight) raises Up, and any with a downward part raises Down. Left, Right, None and
 * Other are ignored. Start changes settings on the shared EasyTouch instance, so the double-tap
 * timing and swipe tolerance apply to every other EasyTouch user.
 */
using UnityEngine;

public class SwipeDetector : MonoBehaviour {

    #region EventHandler
    public delegate void CallBack();
    public static event CallBack Up;
    public static event CallBack Down;
    #endregion

    void Start () {
        EasyTouch.instance.doubleTapDetection = EasyTouch.DoubleTapDetection.ByTime;
        // Double taps count only when the second tap comes within 0.3 s, because detection is set
        // to ByTime.
        EasyTouch.instance.doubleTapTime = 0.3f;
        EasyTouch.instance.swipeTolerance = 0.85f;
    }
	
	void Update ()
    {
	}

    private void OnEnable()
    {
        // Handlers are added on enable and removed in both OnDisable and OnDestroy; removing a
        // handler that is no longer attached does nothing, so the second removal has no effect.
        EasyTouch.On_SwipeStart += On_SwipeStart;
        EasyTouch.On_SwipeEnd += On_SwipeEnd;
    }
    private void OnDisable()
    {
        EasyTouch.On_SwipeStart -= On_SwipeStart;
        EasyTouch.On_SwipeEnd -= On_SwipeEnd;
    }
    private void OnDestroy()
    {
        EasyTouch.On_SwipeStart -= On_SwipeStart;
        EasyTouch.On_SwipeEnd -= On_SwipeEnd;
    }

    public void On_SwipeStart(Gesture gesture)
    {
    }

    /// <summary>
    /// Up and Down are static, so listeners subscribe to the class, not to an instance; the null
    /// checks skip raising an event that has no subscribers.
    /// </summary>
    public void On_SwipeEnd(Gesture gesture)
    {
        Debug.Log("Swipe in  " + gesture.swipe);

        switch (gesture.swipe)
        {
            case EasyTouch.SwipeDirection.None:
                break;
            case EasyTouch.SwipeDirection.Left:
                break;
            case EasyTouch.SwipeDirection.Right:
                break;
            case EasyTouch.SwipeDirection.Up:
                if (Up != null)
                {
                    Up();
                }
                break;
            case EasyTouch.SwipeDirection.Down:
                if (Down != null)
                {
                    Down();
                }
                break;
            case EasyTouch.SwipeDirection.UpLeft:
                if (Up != null)
                {
                    Up();
                }
                break;
            case EasyTouch.SwipeDirection.UpRight:
                if (Up != null)
                {
                    Up();
                }
                break;
            case EasyTouch.SwipeDirection.DownLeft:
                if (Down != null)
                {
                    Down();
                }
                break;
            case EasyTouch.SwipeDirection.DownRight:
                if (Down != null)
                {
                    Down();
                }
                break;
            case EasyTouch.SwipeDirection.Other:
                break;
            default:
                break;
        }
    }
}
