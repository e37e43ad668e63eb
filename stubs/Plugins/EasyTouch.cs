// Stands in for the EasyTouch 3.x input plug-in (global namespace): drag and swipe events raised from the engine stand-in's mouse input.
using UnityEngine;

/// <summary>What a gesture event hands its listeners (screen pixels).</summary>
public class Gesture
{
    public Vector2 startPosition, position, deltaPosition, swipeVector;
    public float actionTime, swipeLength;
    public EasyTouch.SwipeDirection swipe;
    public GameObject pickObject;
}

/// <summary>
/// A press that moves past the stationary tolerance becomes a drag when it began on a collider,
/// otherwise a swipe; the swipe's direction is decided on release.
/// </summary>
public class EasyTouch
{
    public delegate void DragStartHandler(Gesture gesture);
    public delegate void DragHandler(Gesture gesture);
    public delegate void DragEndHandler(Gesture gesture);
    public delegate void SwipeStartHandler(Gesture gesture);
    public delegate void SwipeEndHandler(Gesture gesture);

    public enum SwipeDirection { None, Left, Right, Up, Down, UpLeft, UpRight, DownLeft, DownRight, Other }
    public enum DoubleTapDetection { BySystem, ByTime }

    /// <summary>
    /// Neither doubleTapDetection nor doubleTapTime is read anywhere in this stub, which raises no
    /// tap or double-tap events at all. The plug-in, by contrast, offers events such as
    /// On_SimpleTap and On_DoubleTap.
    /// </summary>
    public DoubleTapDetection doubleTapDetection = DoubleTapDetection.BySystem;
    public float doubleTapTime = 0.3f;
    public float swipeTolerance = 0.85f;
    public float stationaryTolerance = 15f;   // pixels

    static EasyTouch inst;
    public static EasyTouch instance { get { Hook(); return inst ??= new EasyTouch(); } }

    static DragStartHandler dragStart;
    static DragHandler drag;
    static DragEndHandler dragEnd;
    static SwipeStartHandler swipeStart;
    static SwipeEndHandler swipeEnd;
    public static event DragStartHandler On_DragStart { add { Hook(); dragStart += value; } remove { dragStart -= value; } }
    public static event DragHandler On_Drag { add { Hook(); drag += value; } remove { drag -= value; } }
    public static event DragEndHandler On_DragEnd { add { Hook(); dragEnd += value; } remove { dragEnd -= value; } }
    public static event SwipeStartHandler On_SwipeStart { add { Hook(); swipeStart += value; } remove { swipeStart -= value; } }
    public static event SwipeEndHandler On_SwipeEnd { add { Hook(); swipeEnd += value; } remove { swipeEnd -= value; } }

    static bool hooked, pressed, moved;
    static Gesture g;

    static void Hook()
    {
        if (hooked) return;
        hooked = true;
        Engine.EarlyUpdate += Poll;
        Engine.Resetting += OnReset;
    }

    static void OnReset()
    {
        dragStart = null; drag = null; dragEnd = null; swipeStart = null; swipeEnd = null;
        inst = null; g = null; pressed = moved = false;
        Engine.EarlyUpdate -= Poll;
        Engine.Resetting -= OnReset;
        hooked = false;
    }

    static void Poll()
    {
        var et = inst ??= new EasyTouch();
        // Only the mouse position and button 0 are read, so there is at most one finger and no
        // touch input, unlike the plug-in, which tracks several touches.
        Vector2 pos = Input.mousePosition;
        if (!pressed && (Input.GetMouseButtonDown(0) || Input.GetMouseButton(0)))
        {
            pressed = true; moved = false;
            var cam = Camera.main;
            var hit = cam != null ? Physics2D.Raycast(cam.ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0)), Vector2.zero) : default;
            g = new Gesture { startPosition = pos, position = pos, pickObject = hit.collider != null ? hit.collider.gameObject : null };
        }
        else if (pressed)
        {
            g.actionTime += Engine.FrameTime;
            g.deltaPosition = new Vector2(pos.x - g.position.x, pos.y - g.position.y);
            g.position = pos;
        }
        if (!pressed) return;
        g.swipeVector = new Vector2(pos.x - g.startPosition.x, pos.y - g.startPosition.y);
        g.swipeLength = (float)System.Math.Sqrt(g.swipeVector.x * g.swipeVector.x + g.swipeVector.y * g.swipeVector.y);
        bool dragging = g.pickObject != null;
        if (!moved && g.swipeLength > et.stationaryTolerance)
        {
            moved = true;
            g.swipe = Direction(g.swipeVector, g.swipeLength, et.swipeTolerance);
            if (dragging) dragStart?.Invoke(g); else swipeStart?.Invoke(g);
        }
        bool held = Input.GetMouseButton(0) && !Input.GetMouseButtonUp(0);
        if (moved && dragging && held && (g.deltaPosition.x != 0 || g.deltaPosition.y != 0)) drag?.Invoke(g);
        if (held) return;
        pressed = false;
        if (!moved) return;
        g.swipe = Direction(g.swipeVector, g.swipeLength, et.swipeTolerance);
        if (dragging) dragEnd?.Invoke(g); else swipeEnd?.Invoke(g);
    }

    /// <summary>Up/Down/Right/Left when the unit vector lies within the tolerance of that axis, else the diagonals, else Other.</summary>
    static SwipeDirection Direction(Vector2 v, float len, float tol)
    {
        if (len <= 0) return SwipeDirection.None;
        float x = v.x / len, y = v.y / len, d = 0.70710678f;
        if (y >= tol) return SwipeDirection.Up;
        if (-y >= tol) return SwipeDirection.Down;
        if (x >= tol) return SwipeDirection.Right;
        if (-x >= tol) return SwipeDirection.Left;
        if ((x + y) * d >= tol) return SwipeDirection.UpRight;
        if ((y - x) * d >= tol) return SwipeDirection.UpLeft;
        if ((-x - y) * d >= tol) return SwipeDirection.DownLeft;
        if ((x - y) * d >= tol) return SwipeDirection.DownRight;
        return SwipeDirection.Other;
    }
}
