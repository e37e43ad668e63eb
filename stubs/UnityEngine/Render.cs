// Stands in for Unity's look-only parts that keep their values: renderers, sprites, camera and screen, light, particles, animator.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width => 1280;
        public static int height => 720;
        public static float dpi => 160;
    }

    public sealed class Material : Object
    {
        public Color color { get; set; } = Color.white;
        public Material() { }
        public Material(Material source) { name = source?.name; color = source?.color ?? Color.white; }
    }

    public sealed class Sprite : Object
    {
        public Bounds bounds { get; set; } = new Bounds(Vector3.zero, new Vector3(1, 1, 0));
        public Rect rect => new Rect(0, 0, bounds.size.x * pixelsPerUnit, bounds.size.y * pixelsPerUnit);
        public float pixelsPerUnit => 100;
    }

    public class Renderer : Component
    {
        internal bool visible;
        Material mat;
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public bool isVisible => visible;
        public Material material { get => mat ??= new Material { name = name }; set => mat = value; }
        public Material sharedMaterial { get => material; set => mat = value; }
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
        // Sprite size (1x1 world unit for a blank one) times the lossy scale.
        public override Bounds bounds
        {
            get
            {
                var size = sprite != null ? sprite.bounds.size : new Vector3(1, 1, 0);
                var s = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)));
            }
        }
    }

    public sealed class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[2];
        public int positionCount { get => points.Length; set => Array.Resize(ref points, value); }
        public bool useWorldSpace { get; set; } = true;
        public float startWidth { get; set; } = 1;
        public float endWidth { get; set; } = 1;
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public void SetPosition(int index, Vector3 position) { if (index >= points.Length) positionCount = index + 1; points[index] = position; }
        public Vector3 GetPosition(int index) => points[index];
        public void SetPositions(Vector3[] ps) => points = (Vector3[])ps.Clone();
    }

    public sealed class Camera : Behaviour
    {
        float? aspectSet;
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5;
        public float fieldOfView { get; set; } = 60;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public Color backgroundColor { get; set; } = Color.black;
        public Matrix4x4 projectionMatrix { get; set; } = Matrix4x4.identity;
        public float aspect { get => aspectSet ?? (float)Screen.width / Screen.height; set => aspectSet = value; }
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;

        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main => Engine.all.Where(g => !g.destroyed && g.tag == "MainCamera" && g.activeInHierarchy)
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        // Orthographic mapping with the camera's current position and size (rotation ignored).
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect, c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            var c = transform.position;
            return new Vector3(((w.x - c.x) / (2 * orthographicSize * aspect) + 0.5f) * Screen.width, ((w.y - c.y) / (2 * orthographicSize) + 0.5f) * Screen.height, w.z - c.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v) => ScreenToWorldPoint(new Vector3(v.x * Screen.width, v.y * Screen.height, v.z));
        public Vector3 WorldToViewportPoint(Vector3 w) { var s = WorldToScreenPoint(w); return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward);
    }

    public sealed class Light : Behaviour
    {
        public float intensity { get; set; } = 1;
        public Color color { get; set; } = Color.white;
        public float range { get; set; } = 10;
    }

    public sealed class ParticleSystem : Component
    {
        bool playing, paused;
        public bool isPlaying => playing && !paused;
        public bool isPaused => paused;
        public bool isStopped => !playing;
        public bool isEmitting => isPlaying;
        public Color startColor { get => main.startColor; set { var m = main; m.startColor = value; } }
        public void Play() => Play(true);
        public void Play(bool withChildren) { playing = true; paused = false; }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) { playing = paused = false; }
        public void Pause() => Pause(true);
        public void Pause(bool withChildren) { paused = playing; }
        public void Clear() { }
        public void Emit(int count) { }

        readonly ModuleData data = new ModuleData();
        class ModuleData { public Color startColor = Color.white; public bool loop = true, emission = true; public float duration = 5, rate = 10; }
        public MainModule main => new MainModule(data);
        public EmissionModule emission => new EmissionModule(data);

        public struct MainModule
        {
            readonly ModuleData d;
            internal MainModule(object data) { d = (ModuleData)data; }
            public Color startColor { get => d.startColor; set => d.startColor = value; }
            public bool loop { get => d.loop; set => d.loop = value; }
            public float duration { get => d.duration; set => d.duration = value; }
        }
        public struct EmissionModule
        {
            readonly ModuleData d;
            internal EmissionModule(object data) { d = (ModuleData)data; }
            public bool enabled { get => d.emission; set => d.emission = value; }
            public float rateOverTime { get => d.rate; set => d.rate = value; }
        }
    }

    public class ParticleEmitter : Component { }

    public class RuntimeAnimatorController : Object { }
    public class Motion : Object { }
    public sealed class AnimationClip : Motion
    {
        public float length { get; set; } = 1;
    }
    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; set; }
        public float weight { get; set; }
    }

    // Keeps its parameters; no state machine. Active lists what the host shows.
    public sealed class Animator : Behaviour
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        string state;
        public float speed { get; set; } = 1;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public bool applyRootMotion { get; set; }

        /// <summary>Stand-in only: the last trigger or played state, then the true bools and non-zero numbers.</summary>
        public IEnumerable<string> Active =>
            (state != null ? new[] { state } : new string[0]).Concat(values.Where(p => p.Value is bool b ? b : !Equals(p.Value, 0f) && !Equals(p.Value, 0))
                .Select(p => p.Value is bool ? p.Key : p.Key + "=" + p.Value));

        public void SetTrigger(string name) { state = name; Engine.RaiseAnimator(this, name); }
        public void ResetTrigger(string name) { if (state == name) state = null; }
        public void SetBool(string name, bool value) { values[name] = value; Engine.RaiseAnimator(this, name); }
        public bool GetBool(string name) => values.TryGetValue(name, out var v) && v is bool b && b;
        public void SetFloat(string name, float value) => values[name] = value;
        public float GetFloat(string name) => values.TryGetValue(name, out var v) && v is float f ? f : 0;
        public void SetInteger(string name, int value) => values[name] = value;
        public int GetInteger(string name) => values.TryGetValue(name, out var v) && v is int i ? i : 0;
        public void Play(string stateName) => Play(stateName, -1, 0);
        public void Play(string stateName, int layer) => Play(stateName, layer, 0);
        public void Play(string stateName, int layer, float normalizedTime) { state = stateName; Engine.RaiseAnimator(this, stateName); }
        public void StartPlayback() { }
        public void StopPlayback() { }
        public void Rebind() { values.Clear(); state = null; }
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) =>
            new[] { new AnimatorClipInfo { clip = new AnimationClip { name = state ?? "clip" }, weight = 1 } };
    }
}
