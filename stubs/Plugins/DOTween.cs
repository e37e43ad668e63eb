// Stands in for the DOTween tween plug-in (DG.Tweening): tweens, sequences and delayed calls driven by the engine stand-in's frames.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Unset, Linear, InQuad, OutQuad, InOutQuad, InSine, OutSine, InOutSine, InCubic, OutCubic, InOutCubic, InQuint, OutQuint, InOutQuint, InCirc, OutCirc, InOutCirc, OutBack }
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast, FastBeyond360 }
    public enum SpiralMode { Expand, ExpandThenContract }

    /// <summary>A running animation: waits its delay, then plays its loops, then completes and is gone.</summary>
    public abstract class Tween
    {
        public object id;
        public object target;
        internal float delay, duration, position;
        internal int loops = 1, completedLoops;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool unscaled, active = true, playing = true, started, nested;
        internal TweenCallback onComplete, onStepComplete;

        internal Tween() { DOTween.Register(this); }

        /// <summary>Total time with delay and loops (infinite loops count once).</summary>
        internal float Full => delay + duration * Math.Max(loops, 1);

        internal virtual void Startup() { }
        internal abstract void Apply(float f);
        internal virtual void Restart() { }

        /// <summary>Moves to time t (delay included), crossing loop ends with their callbacks and the final completion.</summary>
        internal void Seek(float t)
        {
            if (!active || t < delay) return;
            if (!started) { started = true; Startup(); if (!active) return; }
            float u = t - delay;
            int n = duration > 0 ? (int)Math.Min(u / duration, int.MaxValue - 1) : int.MaxValue;
            if (loops >= 0 && n >= loops) n = loops;
            while (completedLoops < n)
            {
                Apply(loopType == LoopType.Yoyo && completedLoops % 2 == 1 ? 0 : 1);
                if (!active) return;
                completedLoops++;
                onStepComplete?.Invoke();
                if (!active) return;
                if (loops >= 0 && completedLoops >= loops)
                {
                    active = false;
                    onComplete?.Invoke();
                    return;
                }
                Restart();
                if (duration <= 0) { position = delay; return; }
            }
            float f = Math.Clamp((u - completedLoops * duration) / duration, 0, 1);
            Apply(loopType == LoopType.Yoyo && completedLoops % 2 == 1 ? 1 - f : f);
        }

        public void Kill(bool complete = false)
        {
            if (!active) return;
            if (complete) Complete();
            if (active) Deactivate();
        }

        internal virtual void Deactivate() { active = false; }

        internal void Complete()
        {
            if (!active || loops < 0) return;
            position = Full;
            Seek(position);
        }

    }

    /// <summary>A tween of one value: reads its start when it starts, then writes the eased value every update.</summary>
    public class Tweener : Tween
    {
        internal Func<Action<float>> startup;
        Action<float> set;

        internal Tweener() { }

        bool Dead => target is UnityEngine.Object o && o == null;

        internal override void Startup()
        {
            if (Dead) Deactivate(); else set = startup();
        }

        internal override void Apply(float f)
        {
            if (Dead) Deactivate(); else set(Easing.Value(ease, f));
        }
    }

    /// <summary>Tweens, intervals and callbacks placed on one timeline.</summary>
    public sealed class Sequence : Tween
    {
        sealed class Item { public float at; public Tween tween; public TweenCallback callback; public bool done; }
        readonly List<Item> items = new List<Item>();
        float lastStart;

        internal Sequence() { ease = Ease.Linear; }

        Sequence Add(float at, Tween t, TweenCallback cb)
        {
            if (t != null) { t.nested = true; duration = Math.Max(duration, at + t.Full); }
            items.Add(new Item { at = at, tween = t, callback = cb });
            return this;
        }

        public Sequence Append(Tween t) { lastStart = duration; return Add(duration, t, null); }
        public Sequence Join(Tween t) => Add(lastStart, t, null);
        public Sequence AppendInterval(float interval) { lastStart = duration; duration += interval; return this; }
        public Sequence AppendCallback(TweenCallback callback) => Add(duration, null, callback);

        internal override void Apply(float f)
        {
            float time = f * duration;
            for (int i = 0; i < items.Count && active; i++)
            {
                var it = items[i];
                if (time < it.at) continue;
                if (it.tween != null) it.tween.Seek(time - it.at);
                else if (!it.done) { it.done = true; it.callback?.Invoke(); }
            }
        }

        internal override void Restart()
        {
            foreach (var it in items)
            {
                it.done = false;
                if (it.tween != null) { it.tween.active = true; it.tween.completedLoops = 0; }
            }
        }

        internal override void Deactivate()
        {
            active = false;
            foreach (var it in items) it.tween?.Deactivate();
        }
    }

    static class Easing
    {
        public static float Value(Ease e, float t)
        {
            const float s = 1.70158f;
            double p = Math.PI;
            switch (e)
            {
                case Ease.Linear: return t;
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
                case Ease.InSine: return (float)(1 - Math.Cos(t * p / 2));
                case Ease.OutSine: return (float)Math.Sin(t * p / 2);
                case Ease.InOutSine: return (float)(-(Math.Cos(p * t) - 1) / 2);
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return 1 - (1 - t) * (1 - t) * (1 - t);
                case Ease.InOutCubic: return t < 0.5f ? 4 * t * t * t : 1 - (float)Math.Pow(-2 * t + 2, 3) / 2;
                case Ease.InQuint: return (float)Math.Pow(t, 5);
                case Ease.OutQuint: return 1 - (float)Math.Pow(1 - t, 5);
                case Ease.InOutQuint: return t < 0.5f ? 16 * (float)Math.Pow(t, 5) : 1 - (float)Math.Pow(-2 * t + 2, 5) / 2;
                case Ease.InCirc: return 1 - (float)Math.Sqrt(1 - t * t);
                case Ease.OutCirc: return (float)Math.Sqrt(1 - (t - 1) * (t - 1));
                case Ease.InOutCirc:
                    return t < 0.5f ? (1 - (float)Math.Sqrt(1 - 4 * t * t)) / 2 : ((float)Math.Sqrt(1 - (-2 * t + 2) * (-2 * t + 2)) + 1) / 2;
                case Ease.OutBack: return 1 + (s + 1) * (t - 1) * (t - 1) * (t - 1) + s * (t - 1) * (t - 1);
                default: return 1 - (1 - t) * (1 - t); // OutQuad, the default
            }
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static bool hooked;

        internal static void Register(Tween t)
        {
            tweens.Add(t);
            if (hooked) return;
            hooked = true;
            Engine.LateTick += Tick;
            Engine.Resetting += OnReset;
        }

        static void OnReset()
        {
            Clear();
            Engine.LateTick -= Tick;
            Engine.Resetting -= OnReset;
            hooked = false;
        }

        /// <summary>One frame: every running top-level tween advances by its clock. Tweens created meanwhile start next frame.</summary>
        static void Tick()
        {
            float dt = Time.deltaTime, udt = Engine.FrameTime;
            foreach (var t in tweens.ToArray())
            {
                if (!t.active || !t.playing || t.nested) continue;
                t.position += t.unscaled ? udt : dt;
                try { t.Seek(t.position); }
                catch (Exception e) { t.Deactivate(); Engine.Print("log: DOTween: " + e.GetType().Name + ": " + e.Message); }
            }
            tweens.RemoveAll(t => !t.active || t.nested);
        }

        static int Each(Func<Tween, bool> match, Action<Tween> act)
        {
            int n = 0;
            foreach (var t in tweens.ToArray())
                if (t.active && !t.nested && match(t)) { act(t); n++; }
            return n;
        }

        static bool Is(Tween t, object o) => o != null && ((t.id != null && o.Equals(t.id)) || ReferenceEquals(o, t.target));

        public static Sequence Sequence() => new Sequence();
        public static int KillAll(bool complete = false) => Each(t => true, t => t.Kill(complete));
        public static int Kill(object targetOrId, bool complete = false) => Each(t => Is(t, targetOrId), t => t.Kill(complete));
        /// <summary>
        /// The destroy argument is ignored here; in DOTween, Clear(true) also destroys DOTween's
        /// own object and resets its initialization and settings, while this version only kills and
        /// drops the tweens.
        /// </summary>
        public static void Clear(bool destroy = false) { KillAll(); tweens.Clear(); }
        public static int PauseAll() => Each(t => true, t => t.playing = false);
        public static int PlayAll() => Each(t => true, t => t.playing = true);
        public static int Pause(object targetOrId) => Each(t => Is(t, targetOrId), t => t.playing = false);
        public static int Play(object targetOrId) => Each(t => Is(t, targetOrId), t => t.playing = true);
        /// <summary>
        /// Here a paused tween does not count. DOTween's IsTweening also reports paused tweens
        /// unless its second argument (alsoCheckIfIsPlaying) is set, and this version has no such
        /// argument.
        /// </summary>
        public static bool IsTweening(object targetOrId) => Each(t => Is(t, targetOrId) && t.playing, t => { }) > 0;
    }

    public static class DOVirtual
    {
        /// <summary>Calls back after delay seconds (unscaled by default), once a loop.</summary>
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            var s = new Sequence { unscaled = ignoreTimeScale };
            s.AppendInterval(delay);
            s.onStepComplete = callback;
            return s;
        }
    }

    /// <summary>Chained settings; each returns the tween it was called on.</summary>
    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops < -1 ? -1 : loops;
            t.loopType = loopType;
            return t;
        }
    }

    /// <summary>The tween creators on the engine's components, and the per-target controls.</summary>
    public static class ShortcutExtensions
    {
        /// <summary>
        /// The shakes take their offsets from this generator with a fixed seed, so a run repeats
        /// the same shake offsets in the same order; DOTween itself draws them from Unity's random
        /// numbers, so they differ from run to run.
        /// </summary>
        static readonly System.Random rnd = new System.Random(7);

        static Tweener To(object target, float duration, Func<Action<float>> startup)
            => new Tweener { target = target, duration = duration, startup = startup };

        static float Lerp(float a, float b, float f) => a + (b - a) * f;
        static float Snap(float v, bool snap) => snap ? (float)Math.Round(v) : v;
        static Vector3 Lerp(Vector3 a, Vector3 b, float f, bool snap = false)
            => new Vector3(Snap(Lerp(a.x, b.x, f), snap), Snap(Lerp(a.y, b.y, f), snap), Snap(Lerp(a.z, b.z, f), snap));

        // --- Transform position ---
        public static Tweener DOMove(this Transform tr, Vector3 endValue, float duration, bool snapping = false)
            => To(tr, duration, () => { var s = tr.position; return f => tr.position = Lerp(s, endValue, f, snapping); });

        public static Tweener DOMoveX(this Transform tr, float endValue, float duration, bool snapping = false)
            => To(tr, duration, () => { var s = tr.position.x; return f => { var p = tr.position; p.x = Snap(Lerp(s, endValue, f), snapping); tr.position = p; }; });

        public static Tweener DOMoveY(this Transform tr, float endValue, float duration, bool snapping = false)
            => To(tr, duration, () => { var s = tr.position.y; return f => { var p = tr.position; p.y = Snap(Lerp(s, endValue, f), snapping); tr.position = p; }; });

        public static Tweener DOLocalMove(this Transform tr, Vector3 endValue, float duration, bool snapping = false)
            => To(tr, duration, () => { var s = tr.localPosition; return f => tr.localPosition = Lerp(s, endValue, f, snapping); });

        public static Tweener DOLocalMoveX(this Transform tr, float endValue, float duration, bool snapping = false)
            => To(tr, duration, () => { var s = tr.localPosition.x; return f => { var p = tr.localPosition; p.x = Snap(Lerp(s, endValue, f), snapping); tr.localPosition = p; }; });

        public static Tweener DOLocalMoveY(this Transform tr, float endValue, float duration, bool snapping = false)
            => To(tr, duration, () => { var s = tr.localPosition.y; return f => { var p = tr.localPosition; p.y = Snap(Lerp(s, endValue, f), snapping); tr.localPosition = p; }; });

        public static Tweener DOMoveX(this Rigidbody2D rb, float endValue, float duration, bool snapping = false)
            => To(rb, duration, () => { var s = rb.position.x; return f => rb.MovePosition(new Vector2(Snap(Lerp(s, endValue, f), snapping), rb.position.y)); });

        // --- Transform scale and rotation ---
        public static Tweener DOScale(this Transform tr, Vector3 endValue, float duration)
            => To(tr, duration, () => { var s = tr.localScale; return f => tr.localScale = Lerp(s, endValue, f); });

        public static Tweener DOScale(this Transform tr, float endValue, float duration)
            => tr.DOScale(new Vector3(endValue, endValue, endValue), duration);

        /// <summary>Per axis: Fast takes the shorter way round, FastBeyond360 turns by end - start.</summary>
        static Vector3 Turn(Vector3 s, Vector3 e, RotateMode mode)
        {
            float AxisTurn(float a, float b)
            {
                if (mode != RotateMode.Fast) return mode == RotateMode.FastBeyond360 ? b - a : b;
                float d = ((b - a) % 360 + 360) % 360;
                return d > 180 ? d - 360 : d;
            }
            return new Vector3(AxisTurn(s.x, e.x), AxisTurn(s.y, e.y), AxisTurn(s.z, e.z));
        }

        public static Tweener DORotate(this Transform tr, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
            => To(tr, duration, () =>
            {
                var s = tr.eulerAngles; var d = Turn(s, endValue, mode);
                return f => tr.eulerAngles = new Vector3(s.x + d.x * f, s.y + d.y * f, s.z + d.z * f);
            });

        public static Tweener DOLocalRotate(this Transform tr, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
            => To(tr, duration, () =>
            {
                var s = tr.localEulerAngles; var d = Turn(s, endValue, mode);
                return f => tr.localEulerAngles = new Vector3(s.x + d.x * f, s.y + d.y * f, s.z + d.z * f);
            });

        // --- Punch and shake: oscillations that end back on the start value ---
        public static Tweener DOPunchScale(this Transform tr, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
            => To(tr, duration, () =>
            {
                var s = tr.localScale;
                return f =>
                {
                    float w = (float)Math.Sin(f * Math.PI * Math.Max(1, vibrato)) * (1 - f);
                    if (w < 0) w *= elasticity;
                    tr.localScale = new Vector3(s.x + punch.x * w, s.y + punch.y * w, s.z + punch.z * w);
                };
            });

        /// <summary>Random x/y offsets, max(2, vibrato·duration) of them, joined linearly and ending on zero.</summary>
        static Func<float, Vector2> Shake(float duration, float strength, int vibrato, bool fadeOut)
        {
            int n = Math.Max(2, (int)(vibrato * duration));
            var pts = new Vector2[n + 1];
            for (int i = 1; i < n; i++)
            {
                double a = rnd.NextDouble() * Math.PI * 2, m = strength * (fadeOut ? 1 - (double)i / n : 1);
                pts[i] = new Vector2((float)(Math.Cos(a) * m), (float)(Math.Sin(a) * m));
            }
            return f =>
            {
                float k = Math.Clamp(f, 0, 1) * n; int i = Math.Min((int)k, n - 1); float r = k - i;
                return new Vector2(Lerp(pts[i].x, pts[i + 1].x, r), Lerp(pts[i].y, pts[i + 1].y, r));
            };
        }

        static Tweener ShakeLocal(object target, Transform tr, float duration, float strength, int vibrato, bool snapping, bool fadeOut)
            => To(target, duration, () =>
            {
                var s = tr.localPosition; var at = Shake(duration, strength, vibrato, fadeOut);
                return f => { var o = at(f); tr.localPosition = new Vector3(Snap(s.x + o.x, snapping), Snap(s.y + o.y, snapping), s.z); };
            });

        /// <summary>
        /// The randomness argument is ignored here, and the shake moves only x and y. In DOTween,
        /// randomness limits how far each shake's direction may turn from the previous one.
        /// </summary>
        public static Tweener DOShakePosition(this Transform tr, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
            => ShakeLocal(tr, tr, duration, strength, vibrato, snapping, fadeOut);

        public static Tweener DOShakePosition(this Camera cam, float duration, float strength = 3, int vibrato = 10, float randomness = 90, bool fadeOut = true)
            => ShakeLocal(cam, cam.transform, duration, strength, vibrato, false, fadeOut);

        public static Tweener DOShakeScale(this Transform tr, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool fadeOut = true)
            => To(tr, duration, () =>
            {
                var s = tr.localScale; var at = Shake(duration, strength, vibrato, fadeOut);
                return f => { var o = at(f); tr.localScale = new Vector3(s.x + o.x, s.y + o.y, s.z); };
            });

        /// <summary>Circles round the start point in the plane normal to axis; ExpandThenContract comes back to it (plus depth along axis).</summary>
        public static Tweener DOSpiral(this Transform tr, float duration, Vector3? axis = null, SpiralMode mode = SpiralMode.Expand, float speed = 1, float frequency = 10, float depth = 0, bool snapping = false)
            => To(tr, duration, () =>
            {
                var s = tr.position;
                var n = Norm(axis ?? new Vector3(0, 0, 1));
                var u = Norm(Cross(n, Math.Abs(n.x) < 0.9f ? new Vector3(1, 0, 0) : new Vector3(0, 1, 0)));
                var v = Cross(n, u);
                return f =>
                {
                    float time = f * duration, r = speed * (mode == SpiralMode.Expand ? time : Math.Min(time, duration - time));
                    float c = r * (float)Math.Cos(time * frequency), sn = r * (float)Math.Sin(time * frequency), d = depth * f;
                    tr.position = new Vector3(Snap(s.x + u.x * c + v.x * sn + n.x * d, snapping), Snap(s.y + u.y * c + v.y * sn + n.y * d, snapping),
                        Snap(s.z + u.z * c + v.z * sn + n.z * d, snapping));
                };
            });

        static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        static Vector3 Norm(Vector3 a)
        {
            float m = (float)Math.Sqrt(a.x * a.x + a.y * a.y + a.z * a.z);
            return m > 0 ? new Vector3(a.x / m, a.y / m, a.z / m) : new Vector3(0, 0, 1);
        }

        // --- Other components ---
        public static Tweener DOOrthoSize(this Camera cam, float endValue, float duration)
            => To(cam, duration, () => { var s = cam.orthographicSize; return f => cam.orthographicSize = Lerp(s, endValue, f); });

        public static Tweener DOIntensity(this Light light, float endValue, float duration)
            => To(light, duration, () => { var s = light.intensity; return f => light.intensity = Lerp(s, endValue, f); });

        public static Tweener DOFillAmount(this UnityEngine.UI.Image image, float endValue, float duration)
        {
            endValue = Math.Clamp(endValue, 0, 1);
            return To(image, duration, () => { var s = image.fillAmount; return f => image.fillAmount = Lerp(s, endValue, f); });
        }

        // --- Controls by target (a null or destroyed receiver matches nothing) ---
        public static int DOKill(this Component target, bool complete = false) => (object)target == null ? 0 : DOTween.Kill(target, complete);
        public static int DOPause(this Component target) => (object)target == null ? 0 : DOTween.Pause(target);
        public static int DOPlay(this Component target) => (object)target == null ? 0 : DOTween.Play(target);
    }
}
