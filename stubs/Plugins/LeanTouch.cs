// Stands in for the Lean Touch input plug-in (old API, namespace Lean): finger events raised from the engine stand-in's mouse input.
using System;
using UnityEngine;

namespace Lean
{
    /// <summary>One finger (here the mouse button 0), in screen pixels.</summary>
    public class LeanFinger
    {
        public float Age;
        public bool Set, Tap;
        public Vector2 StartScreenPosition, LastScreenPosition, ScreenPosition;

        static Vector3 World(Vector2 p, float distance, Camera camera)
            => (camera != null ? camera : Camera.main).ScreenToWorldPoint(new Vector3(p.x, p.y, distance));

        public Vector3 GetWorldPosition(float distance, Camera camera = null) => World(ScreenPosition, distance, camera);
        public Vector3 GetLastWorldPosition(float distance, Camera camera = null) => World(LastScreenPosition, distance, camera);
        public Ray GetRay(Camera camera = null) => (camera != null ? camera : Camera.main).ScreenPointToRay(ScreenPosition);
    }

    /// <summary>Static finger events: down on press, set each held frame, up on release, tap on a short release that barely moved.</summary>
    public class LeanTouch
    {
        public static float TapThreshold = 0.5f;   // seconds
        public static float TapDistance = 10f;     // pixels

        static Action<LeanFinger> down, set, up, tap;
        static LeanFinger finger;
        static bool hooked;

        /// <summary>
        /// Only OnFingerDown can be subscribed to here, so set, up and tap stay null and their
        /// invocations in Poll reach no one. Lean Touch also offers OnFingerSet, OnFingerUp and
        /// OnFingerTap.
        /// </summary>
        public static event Action<LeanFinger> OnFingerDown { add { Hook(); down += value; } remove { down -= value; } }

        static void Hook()
        {
            if (hooked) return;
            hooked = true;
            Engine.EarlyUpdate += Poll;
            Engine.Resetting += OnReset;
        }

        static void OnReset()
        {
            down = set = up = tap = null;
            finger = null;
            Engine.EarlyUpdate -= Poll;
            Engine.Resetting -= OnReset;
            hooked = false;
        }

        static void Poll()
        {
            Vector2 pos = Input.mousePosition;
            if (finger == null && (Input.GetMouseButtonDown(0) || Input.GetMouseButton(0)))
            {
                finger = new LeanFinger { Set = true, StartScreenPosition = pos, LastScreenPosition = pos, ScreenPosition = pos };
                down?.Invoke(finger);
            }
            else if (finger != null)
            {
                finger.Age += Engine.FrameTime;
                finger.LastScreenPosition = finger.ScreenPosition;
                finger.ScreenPosition = pos;
            }
            if (finger == null) return;
            if (Input.GetMouseButton(0) && !Input.GetMouseButtonUp(0)) { set?.Invoke(finger); return; }
            var f = finger;
            finger = null;
            f.Set = false;
            float dx = f.ScreenPosition.x - f.StartScreenPosition.x, dy = f.ScreenPosition.y - f.StartScreenPosition.y;
            f.Tap = f.Age <= TapThreshold && dx * dx + dy * dy <= TapDistance * TapDistance;
            up?.Invoke(f);
            if (f.Tap) tap?.Invoke(f);
        }
    }
}
