// Stands in for Unity's audio: clips with a name and a length, sources that print "sound: NAME" / "music: NAME" instead of playing.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; private set; }
        AudioClip() { }

        /// <summary>Stand-in only: a silent clip of that name and length in seconds.</summary>
        public static AudioClip Create(string name, float length) => new AudioClip { name = name, length = length };
    }

    public static class AudioListener
    {
        public static bool pause { get; set; }
        public static float volume { get; set; } = 1;
    }

    public sealed class AudioSource : Behaviour
    {
        bool playing, paused;
        double start, pausedAt;
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1;
        // Playing for clip.length seconds of unscaled time (or until Stop when looping).
        public bool isPlaying => playing && !paused && clip != null && (loop || Engine.unscaledTime < start + clip.length);

        public void Play()
        {
            if (clip == null || !isActiveAndEnabled) return;
            Engine.Print((loop ? "music: " : "sound: ") + clip.name);
            playing = true;
            paused = false;
            start = Engine.unscaledTime;
        }
        public void Stop() { playing = paused = false; }
        public void Pause() { if (playing && !paused) { paused = true; pausedAt = Engine.unscaledTime; } }
        public void UnPause() { if (paused) { paused = false; start += Engine.unscaledTime - pausedAt; } }
    }
}
