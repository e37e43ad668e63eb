// Stands in for Unity's player loop: the Engine contract (stand-in only), lifecycle messages, Instantiate/Destroy, Invoke, coroutines, scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
#pragma warning disable SYSLIB0050 // Unity-like [NonSerialized] and [Serializable] checks

namespace UnityEngine
{
    // Stand-in only (not Unity's API): what the host, the tests and the plug-in replacements drive.
    public static class Engine
    {
        /// <summary>
        /// Every Step advances time by this same amount (times timeScale), so frame timing is exact
        /// and repeatable, unlike Unity, whose frame time follows the real frame rate.
        /// </summary>
        public static float FrameTime = 0.02f;
        public static System.IO.TextWriter Out = Console.Out;
        public static void Print(string line) { Out.WriteLine(line); }
        public static event Action EarlyUpdate;
        public static event Action LateTick;
        public static event Action Resetting;
        /// <summary>Raised by Animator.SetTrigger/SetBool/Play with the parameter or state name.</summary>
        public static event Action<Animator, string> AnimatorTrigger;
        public static Action<string> SceneBuilder;
        public static string PrefsPath;
        /// <summary>The last exception a script threw (it is printed as "exception: ..." and the frame goes on, as in Unity).</summary>
        public static Exception LastError;

        internal static readonly List<GameObject> all = new List<GameObject>();
        internal static long ids, frame;
        internal static bool loading, inStep, inFixed;
        internal static double time, unscaledTime, fixedTime;
        internal static float timeScale = 1;
        internal static string sceneName = "", pendingScene;
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly List<(Object o, double at)> later = new List<(Object, double)>();

        internal class PendingInvoke { public MonoBehaviour mb; public string name; public double at; public float rate; }

        public static IEnumerable<GameObject> Objects => all.Where(g => !g.destroyed && !InTemplate(g)).ToList();
        internal static bool InTemplate(GameObject g)
        {
            for (var t = g.transform; t != null; t = t.par) if (t.go.template) return true;
            return false;
        }

        /// <summary>The first active live object of that name, or null.</summary>
        public static GameObject Find(string name) => Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        /// <summary>Makes a prefab of an object: it leaves the scene (never ticks, is never hit, survives scene loads); Instantiate gives live copies.</summary>
        public static void Template(GameObject go)
        {
            if (go.template) return;
            bool was = go.self;
            go.SetActive(false);
            go.transform.SetParent(null, true);
            go.template = true;
            go.templateActive = was;
        }

        public static void Seed(int seed) => Random.InitState(seed);

        /// <summary>A particle of ps hits target: OnParticleCollision to both sides, as Unity does.</summary>
        public static void ParticleHit(ParticleSystem ps, GameObject target)
        {
            SendAll(ps.gameObject, "OnParticleCollision", target);
            SendAll(target, "OnParticleCollision", ps.gameObject);
        }

        public static void Pointer(Vector3 screenPos, bool down) { Input.nextPos = new Vector3(screenPos.x, screenPos.y, 0); Input.nextDown = down; }
        public static void Key(KeyCode key) => Input.nextKeys.Add(key);

        internal static void RaiseAnimator(Animator a, string name) => Safe(() => AnimatorTrigger?.Invoke(a, name));

        // ---------------- messages ----------------
        static readonly Dictionary<(Type, string, bool), (MethodInfo, int)> msgs = new Dictionary<(Type, string, bool), (MethodInfo, int)>();

        // By name on the runtime type, walking base classes, any accessibility; the most-derived declaration wins.
        internal static (MethodInfo mi, int argc) Lookup(Type type, string name, bool noArgs)
        {
            if (msgs.TryGetValue((type, name, noArgs), out var r)) return r;
            for (var t = type; r.Item1 == null && t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (var mi in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    int n = mi.GetParameters().Length;
                    if (mi.Name == name && !mi.IsGenericMethodDefinition && (n == 0 || n == 1 && !noArgs)) { r = (mi, n); break; }
                }
            return msgs[(type, name, noArgs)] = r;
        }

        internal static void Call(Component c, string name, object arg = null)
        {
            var (mi, n) = Lookup(c.GetType(), name, arg == null);
            if (mi != null) Run(c, mi, n == 0 ? null : new[] { arg });
        }

        // To every MonoBehaviour of the object, enabled or not (collision, trigger, mouse and visibility messages).
        internal static void SendAll(GameObject go, string name, object arg = null)
        {
            foreach (var c in go.comps.ToArray()) if (c is MonoBehaviour && !c.Dead) Call(c, name, arg);
        }

        static void Run(object target, MethodInfo mi, object[] args)
        {
            try { mi.Invoke(target, args); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        internal static void Report(Exception e)
        {
            LastError = e;
            var at = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
            Print("exception: " + e.GetType().Name + ": " + e.Message + (at != null ? " " + at : ""));
        }

        internal static void Safe(Action a) { try { a(); } catch (Exception e) { Report(e); } }

        // ---------------- lifecycle ----------------
        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb.enabled && !mb.onEnabled && !mb.Dead && mb.go.activeInHierarchy) { mb.onEnabled = true; Call(mb, "OnEnable"); }
        }

        static void Disable(MonoBehaviour mb)
        {
            if (!mb.onEnabled) return;
            mb.onEnabled = false;
            Call(mb, "OnDisable");
        }

        static List<GameObject> Subtree(GameObject root, bool activeOnly)
        {
            var list = new List<GameObject>();
            void Walk(GameObject g, bool top)
            {
                if (activeOnly && !top && !g.self) return;
                list.Add(g);
                foreach (var k in g.transform.kids.ToArray()) Walk(k.go, false);
            }
            Walk(root, true);
            return list;
        }

        // root's activeInHierarchy just changed: Awake/OnEnable or OnDisable (and coroutines stop) through the subtree.
        internal static void Propagate(GameObject root, bool on)
        {
            if (on && loading) return;
            foreach (var g in Subtree(root, true))
                foreach (var c in g.comps.ToArray())
                {
                    if (!on && c is Rigidbody2D body) { body.velocity = Vector2.zero; body.angularVelocity = 0; } // its body leaves the simulation, to come back at rest
                    if (!(c is MonoBehaviour mb) || mb.Dead) continue;
                    if (on) { if (g.activeInHierarchy) Wake(mb); }
                    else { StopRoutines(r => r.owner == mb); Disable(mb); }
                }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || !mb.awoken || mb.Dead || !mb.go.activeInHierarchy) return;
            if (!mb.enabled) Disable(mb);
            else if (!loading) Wake(mb);
        }

        // After a scene build: Awake for all new active scripts, then OnEnable for all, in creation order.
        static void Sync()
        {
            // All Awake calls run before any OnEnable call, unlike Unity, which calls each
            // script's OnEnable right after that script's own Awake as the scene loads.
            var mbs = all.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.comps).OfType<MonoBehaviour>().ToList();
            foreach (var mb in mbs)
                if (!mb.awoken && !mb.Dead && mb.go.activeInHierarchy) { mb.awoken = true; Call(mb, "Awake"); }
            foreach (var mb in mbs)
                if (mb.awoken && !mb.Dead && mb.enabled && !mb.onEnabled && mb.go.activeInHierarchy) { mb.onEnabled = true; Call(mb, "OnEnable"); }
        }

        static List<MonoBehaviour> Live() =>
            all.ToArray().Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.comps.ToArray()).OfType<MonoBehaviour>().ToList();

        static void Tick(string name)
        {
            foreach (var mb in Live())
                if (mb.onEnabled && mb.started && !mb.Dead) Call(mb, name);
        }

        static void Starts()
        {
            foreach (var mb in Live())
                if (mb.onEnabled && !mb.started && !mb.Dead) { mb.started = true; Call(mb, "Start"); }
        }

        // ---------------- Instantiate ----------------
        internal static Object Clone(Object original, Vector3? pos, Quaternion? rot, Transform parent)
        {
            if (!Object.Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var src = original as GameObject ?? (original as Component)?.go;
            if (src == null)
            {
                var copy = original.Copy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var root = Build(src, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component sc) CopyFields(sc, pair.Value, sc.GetType(), map, 0);
            root.name = src.name + "(Clone)";
            root.self = src.activeSelf;
            var t = root.transform;
            t.ls = src.transform.ls;
            if (parent != null && pos == null) { t.par = parent; parent.kids.Add(t); }
            else
            {
                t.position = pos ?? src.transform.position;
                t.rotation = rot ?? src.transform.rotation;
                if (parent != null) t.SetParent(parent, true);
            }
            if (root.activeInHierarchy) Propagate(root, true);
            return map[original] as Object;
        }

        static GameObject Build(GameObject s, Dictionary<object, object> map)
        {
            var d = new GameObject(s.name, s.transform is RectTransform) { tag = s.tag, layer = s.layer };
            d.self = s.self;
            map[s] = d;
            map[s.transform] = d.transform;
            foreach (var c in s.comps)
            {
                if (c is Transform || c.destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = d;
                d.comps.Add(n);
                map[c] = n;
            }
            foreach (var k in s.transform.kids)
            {
                var kd = Build(k.go, map);
                kd.transform.par = d.transform;
                d.transform.kids.Add(kd.transform);
            }
            return d;
        }

        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static FieldInfo[] Fields(Type t)
        {
            if (!fieldCache.TryGetValue(t, out var f))
                fieldCache[t] = f = t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(x => (x.Attributes & FieldAttributes.NotSerialized) == 0 && !x.IsInitOnly && !typeof(Delegate).IsAssignableFrom(x.FieldType)).ToArray();
            return f;
        }

        // Field values from src to dst, for the type chain below Component (engine bookkeeping is not copied).
        static void CopyFields(object src, object dst, Type type, Dictionary<object, object> map, int depth)
        {
            for (var t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (var f in Fields(t))
                    if (CopyValue(f.GetValue(src), map, depth, out var v)) f.SetValue(dst, v);
        }

        static bool CopyValue(object v, Dictionary<object, object> map, int depth, out object r)
        {
            r = v;
            if (v == null || v is string || v.GetType().IsValueType) return true;
            if (v is Object o) { if (map.TryGetValue(o, out var m)) r = m; return true; }
            if (v is Array a)
            {
                var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) if (CopyValue(a.GetValue(i), map, depth, out var e)) na.SetValue(e, i);
                r = na;
                return true;
            }
            var type = v.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(type);
                foreach (var e in (IList)v) nl.Add(CopyValue(e, map, depth, out var ne) ? ne : null);
                r = nl;
                return true;
            }
            // A nested plain class is copied at most 8 levels deep here, while Unity's serializer
            // goes to a depth of 10.
            if ((type.Attributes & TypeAttributes.Serializable) != 0 && depth < 8 && !(type.Namespace ?? "").StartsWith("System") && !(v is Delegate))
            {
                r = RuntimeHelpers.GetUninitializedObject(type);
                CopyFields(v, r, type, map, depth + 1);
                return true;
            }
            return false;
        }

        // ---------------- Destroy ----------------
        internal static void Destroy(Object o, float t)
        {
            if (!Object.Alive(o)) return;
            if (t > 0) later.Add((o, time + t));
            else if (!doomed.Contains(o)) doomed.Add(o);
        }

        internal static void DestroyNow(Object o)
        {
            if (o is GameObject g)
            {
                if (g.destroyed) return;
                if (g.activeInHierarchy) Propagate(g, false);
                var list = Subtree(g, false);
                foreach (var x in list)
                    foreach (var c in x.comps.ToArray())
                        if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Call(mb, "OnDestroy");
                foreach (var x in list)
                {
                    x.destroyed = true;
                    foreach (var c in x.comps) c.destroyed = true;
                }
                g.transform.par?.kids.Remove(g.transform);
                all.RemoveAll(x => x.destroyed);
                invokes.RemoveAll(i => i.mb.Dead);
                StopRoutines(r => r.owner.Dead);
            }
            else if (o is Component c)
            {
                if (c is Transform || c.destroyed) return;
                if (c is MonoBehaviour mb)
                {
                    StopRoutines(r => r.owner == mb);
                    Disable(mb);
                    if (mb.awoken) Call(mb, "OnDestroy");
                    invokes.RemoveAll(i => i.mb == mb);
                }
                c.destroyed = true;
                c.go.comps.Remove(c);
            }
            else if (o != null) o.destroyed = true;
        }

        // ---------------- Invoke ----------------
        internal static void AddInvoke(MonoBehaviour mb, string name, float t, float rate) =>
            invokes.Add(new PendingInvoke { mb = mb, name = name, at = time + t, rate = rate });

        static void RunInvokes()
        {
            foreach (var inv in invokes.Where(i => i.at <= time + 1e-4).OrderBy(i => i.at).ToList())
            {
                if (!invokes.Contains(inv)) continue;
                if (inv.mb.Dead) { invokes.Remove(inv); continue; }
                if (inv.rate > 0) inv.at += inv.rate; else invokes.Remove(inv);
                var mi = Lookup(inv.mb.GetType(), inv.name, true).Item1;
                if (mi == null) Print("log: Trying to Invoke method: " + inv.mb.GetType().Name + "." + inv.name + " couldn't be called.");
                else Run(inv.mb, mi, null);
            }
        }

        // ---------------- coroutines ----------------
        internal static Coroutine StartRoutine(MonoBehaviour mb, IEnumerator e)
        {
            // On an inactive or destroyed owner this returns null silently, unlike Unity, which
            // logs an error when a coroutine is started on an inactive object.
            if (e == null || mb.Dead || !mb.go.activeInHierarchy) return null;
            var co = new Coroutine { owner = mb };
            co.stack.Push(e);
            routines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopRoutines(Predicate<Coroutine> which)
        {
            foreach (var co in routines.Where(c => which(c)).ToList()) { co.done = true; routines.Remove(co); }
        }

        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                if (co.stack.Count == 0) { co.done = true; routines.Remove(co); return; }
                var e = co.stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { Report(ex); co.done = true; routines.Remove(co); return; }
                if (co.done) return;
                if (!more) { co.stack.Pop(); continue; }
                var y = e.Current;
                if (y is IEnumerator ie && !(y is CustomYieldInstruction)) { co.stack.Push(ie); continue; }
                co.wait = y;
                co.frame = frame;
                if (y is WaitForSeconds w) co.until = time + w.seconds;
                return;
            }
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            if (co.wait is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            switch (co.wait)
            {
                case WaitForSeconds _: return time + 1e-4 >= co.until;
                case CustomYieldInstruction c: return !c.keepWaiting;
                case Coroutine c: return c.done;
                default: return frame > co.frame;
            }
        }

        static void RunRoutines(bool endOfFrame)
        {
            foreach (var co in routines.Where(c => Ready(c, endOfFrame)).ToList())
                if (!co.done) Advance(co);
        }

        // ---------------- scenes ----------------
        internal static void LoadScene(string name)
        {
            if (inStep) pendingScene = name;
            else LoadNow(name);
        }

        static void LoadNow(string name)
        {
            Print("scene: " + name);
            foreach (var g in all.Where(g => !g.destroyed && g.transform.par == null && !g.keep && !g.template).ToList()) DestroyNow(g);
            sceneName = name;
            loading = true;
            try { SceneBuilder?.Invoke(name); }
            catch (Exception e) { Report(e); }
            finally { loading = false; }
            Sync();
        }

        // ---------------- the frame ----------------
        public static void Step()
        {
            if (inStep) return;
            inStep = true;
            try
            {
                frame++;
                time += FrameTime * timeScale;
                unscaledTime += FrameTime;
                Input.Advance();
                Safe(() => EarlyUpdate?.Invoke());
                Starts();
                while (fixedTime + Time.fixedDeltaTime <= time + 1e-5)
                {
                    fixedTime += Time.fixedDeltaTime;
                    inFixed = true;
                    Tick("FixedUpdate");
                    inFixed = false;
                    Physics2D.Simulate(Time.fixedDeltaTime);
                }
                Pointing.Process();
                Tick("Update");
                RunInvokes();
                RunRoutines(false);
                Tick("LateUpdate");
                Safe(() => LateTick?.Invoke());
                Visibility();
                RunRoutines(true);
                foreach (var l in later.Where(l => l.at <= time + 1e-4).ToList()) { later.Remove(l); Destroy(l.o, 0); }
                while (doomed.Count > 0) { var o = doomed[0]; doomed.RemoveAt(0); if (Object.Alive(o)) DestroyNow(o); }
                if (pendingScene != null) { var s = pendingScene; pendingScene = null; LoadNow(s); }
            }
            finally { inStep = false; inFixed = false; }
        }

        public static void Run(float seconds)
        {
            for (int i = 0, n = (int)Math.Round(seconds / FrameTime); i < n; i++) Step();
        }

        public static void Reset()
        {
            foreach (var g in all.Where(g => !g.destroyed && g.transform.par == null).ToList())
                if (g.template) foreach (var x in Subtree(g, false)) x.destroyed = true;
                else DestroyNow(g);
            all.Clear();
            invokes.Clear();
            routines.Clear();
            doomed.Clear();
            later.Clear();
            Input.Clear();
            Pointing.Clear();
            Physics2D.Clear();
            PlayerPrefs.Unload();
            AudioListener.pause = false;
            AudioListener.volume = 1;
            time = unscaledTime = fixedTime = 0;
            frame = 0;
            timeScale = 1;
            Time.fixedDeltaTime = 0.02f;
            sceneName = "";
            pendingScene = null;
            loading = inStep = inFixed = false;
            LastError = null;
            Safe(() => Resetting?.Invoke());
        }

        // OnBecameVisible/OnBecameInvisible when a renderer's bounds enter/leave the main camera's rectangle.
        static void Visibility()
        {
            var cam = Camera.main;
            if (cam == null) return;
            var c = cam.transform.position;
            float h = cam.orthographicSize, w = h * cam.aspect;
            // Only the main camera's orthographic rectangle counts here, with depth ignored,
            // unlike Unity, which sends these messages for any camera that sees the renderer,
            // including the editor's scene view.
            var view = new Bounds(new Vector3(c.x, c.y, 0), new Vector3(2 * w, 2 * h, 1e6f));
            foreach (var g in all.ToArray())
            {
                if (g.destroyed) continue;
                bool active = g.activeInHierarchy;
                foreach (var r in g.comps.OfType<Renderer>().ToList())
                {
                    bool vis = active && r.enabled && view.Intersects(r.bounds);
                    if (vis == r.visible) continue;
                    r.visible = vis;
                    if (active) SendAll(g, vis ? "OnBecameVisible" : "OnBecameInvisible");
                }
            }
        }
    }
}
