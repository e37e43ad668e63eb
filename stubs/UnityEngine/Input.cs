// Stands in for Unity's Input (one mouse/finger and keys from the host), and for the EventSystem's pointer dispatch and OnMouseDown.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    /// <summary>
    /// Only None and Escape are defined, where Unity's KeyCode names every keyboard key, mouse
    /// button and joystick button.
    /// </summary>
    public enum KeyCode
    {
        None, Escape
    }

    public static class Input
    {
        internal static Vector3 pos, prevPos, nextPos;
        internal static bool down, prevDown, nextDown;
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), nextKeys = new HashSet<KeyCode>();

        internal static void Advance()
        {
            prevDown = down; prevPos = pos;
            down = nextDown; pos = nextPos;
            keys = nextKeys; nextKeys = new HashSet<KeyCode>();
        }
        internal static void Clear()
        {
            pos = prevPos = nextPos = Vector3.zero;
            down = prevDown = nextDown = false;
            keys.Clear(); nextKeys.Clear();
        }

        public static Vector3 mousePosition => pos;
        /// <summary>
        /// Only button 0 is tracked, so the right and middle buttons always read false, unlike
        /// Unity, which reports them.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && down;
        public static bool GetMouseButtonDown(int button) => button == 0 && down && !prevDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && !down && prevDown;
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
    }

    // The EventSystem (Physics2DRaycaster + input module) and SendMouseEvents, run each frame before Update.
    internal static class Pointing
    {
        static PointerEventData data;
        static GameObject dragObj;
        static bool dragging;

        internal static void Clear() { data = null; dragObj = null; dragging = false; }

        // The top-most enabled 2-D collider under a screen point: highest sortingOrder, then nearest z, then last created.
        internal static Collider2D TopMost(Vector3 screen, out Vector3 world)
        {
            var cam = Camera.main;
            world = cam != null ? cam.ScreenToWorldPoint(screen) : screen;
            var w = world;
            var hit = Physics2D.Colliders().Where(c => c.go.layer != 2 && c.OverlapPoint(w))
                .OrderByDescending(c => c.go.GetComponent<Renderer>()?.sortingOrder ?? 0)
                .ThenBy(c => c.transform.position.z).ThenByDescending(c => c.go.id).FirstOrDefault();
            if (hit != null) world.z = hit.transform.position.z;
            return hit;
        }

        static bool Execute<T>(GameObject go, Action<T> f) where T : IEventSystemHandler
        {
            if (go == null || !go.activeInHierarchy) return false;
            bool any = false;
            foreach (var c in go.comps.ToArray())
                if (c is T h && !c.Dead && (!(c is Behaviour b) || b.isActiveAndEnabled)) { any = true; Engine.Safe(() => f(h)); }
            return any;
        }

        static GameObject Handler<T>(GameObject go)
        {
            for (var t = go?.transform; t != null; t = t.par)
                if (t.go.comps.Any(c => c is T && (!(c is Behaviour b) || b.isActiveAndEnabled))) return t.go;
            return null;
        }

        static GameObject ExecuteHierarchy<T>(GameObject go, Action<T> f) where T : IEventSystemHandler
        {
            var h = Handler<T>(go);
            return Execute(h, f) ? h : null;
        }

        static RaycastResult Result(Collider2D c, Vector3 world) => new RaycastResult { gameObject = c?.gameObject, worldPosition = world };

        internal static void Process()
        {
            var pos = Input.mousePosition;
            if (Input.GetMouseButtonDown(0))
            {
                var hit = TopMost(pos, out var world);
                var over = hit?.gameObject;
                data = new PointerEventData { position = pos, pressPosition = pos, pointerCurrentRaycast = Result(hit, world) };
                data.pointerPressRaycast = data.pointerCurrentRaycast;
                dragging = false;
                dragObj = null;
                if (over == null) return;
                var body = hit.attachedRigidbody;
                // Only OnMouseDown is sent; Unity's OnMouseUp, OnMouseDrag, OnMouseEnter,
                // OnMouseOver and OnMouseExit are never raised here, and no pointer enter or exit
                // events reach handlers.
                Engine.SendAll(body != null ? body.gameObject : over, "OnMouseDown");
                data.pointerPress = ExecuteHierarchy<IPointerDownHandler>(over, h => h.OnPointerDown(data)) ?? Handler<IPointerClickHandler>(over);
                dragObj = data.pointerDrag = Handler<IDragHandler>(over);
                return;
            }
            if (data == null) return;
            data.delta = pos - Input.prevPos;
            data.position = pos;
            if (Input.GetMouseButton(0))
            {
                if (!dragging && dragObj != null && (pos - (Vector3)data.pressPosition).magnitude > 10)
                {
                    dragging = data.dragging = true;
                    Execute<IBeginDragHandler>(dragObj, h => h.OnBeginDrag(data));
                }
                if (dragging && pos != Input.prevPos) Execute<IDragHandler>(dragObj, h => h.OnDrag(data));
                return;
            }
            if (!Input.GetMouseButtonUp(0)) return;
            var at = TopMost(pos, out var w);
            data.pointerCurrentRaycast = Result(at, w);
            var under = at?.gameObject;
            Execute<IPointerUpHandler>(data.pointerPress, h => h.OnPointerUp(data));
            if (!dragging && data.pointerPress != null && Handler<IPointerClickHandler>(under) == data.pointerPress)
                Execute<IPointerClickHandler>(data.pointerPress, h => h.OnPointerClick(data));
            if (dragging)
            {
                if (under != null) ExecuteHierarchy<IDropHandler>(under, h => h.OnDrop(data));
                Execute<IEndDragHandler>(dragObj, h => h.OnEndDrag(data));
            }
            Clear();
        }
    }
}
