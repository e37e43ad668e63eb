// Stands in for Unity's look-only parts that keep their values: renderers, sprites, camera and screen, light, particles, animator.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 in this stub; Unity reports the size of the current window or
        /// screen.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public sealed class Sprite : Object
    {
        public Bounds bounds { get; set; } = new Bounds(Vector3.zero, new Vector3(1, 1, 0));
    }

    public class Renderer : Component
    {
        internal bool visible;
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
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
        public void SetPosition(int index, Vector3 position) { if (index >= points.Length) positionCount = index + 1; points[index] = position; }
    }

    public sealed class Camera : Behaviour
    {
        float? aspectSet;
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5;
        public Matrix4x4 projectionMatrix { get; set; } = Matrix4x4.identity;
        public float aspect { get => aspectSet ?? (float)Screen.width / Screen.height; set => aspectSet = value; }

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
        /// <summary>
        /// The ray always points along world forward here; Unity's ray follows the camera's own
        /// orientation and projection.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward);
    }

    public sealed class Light : Behaviour
    {
        public float intensity { get; set; } = 1;
    }

    public sealed class ParticleSystem : Component
    {
        bool playing, paused;
        public bool isPlaying => playing && !paused;
        public Color startColor { get => main.startColor; set { var m = main; m.startColor = value; } }
        public void Play() => Play(true);
        /// <summary>
        /// withChildren is ignored in this stub; Unity also plays the child particle systems when
        /// it is true.
        /// </summary>
        public void Play(bool withChildren) { playing = true; paused = false; }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) { playing = paused = false; }

        readonly ModuleData data = new ModuleData();
        class ModuleData { public Color startColor = Color.white; }
        public MainModule main => new MainModule(data);

        public struct MainModule
        {
            readonly ModuleData d;
            internal MainModule(object data) { d = (ModuleData)data; }
            public Color startColor { get => d.startColor; set => d.startColor = value; }
        }
    }

    public class ParticleEmitter : Component { }

    public sealed class AnimationClip : Object { }
    public struct AnimatorClipInfo { }

    // Keeps its parameters; no state machine. Active lists what the host shows.
    public sealed class Animator : Behaviour
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        string state;

        /// <summary>Stand-in only: the last trigger or played state, then the true bools and non-zero numbers.</summary>
        public IEnumerable<string> Active =>
            (state != null ? new[] { state } : new string[0]).Concat(values.Where(p => p.Value is bool b ? b : !Equals(p.Value, 0f) && !Equals(p.Value, 0))
                .Select(p => p.Value is bool ? p.Key : p.Key + "=" + p.Value));

        public void SetTrigger(string name) { state = name; Engine.RaiseAnimator(this, name); }
        public void SetBool(string name, bool value) { values[name] = value; Engine.RaiseAnimator(this, name); }
        public bool GetBool(string name) => values.TryGetValue(name, out var v) && v is bool b && b;
        /// <summary>
        /// Does nothing in this stub; in Unity it switches the Animator into playback mode.
        /// </summary>
        public void StartPlayback() { }
    }
}
