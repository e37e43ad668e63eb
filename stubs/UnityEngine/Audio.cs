// Stands in for Unity's audio: clips with a name and a length, sources that print "sound: NAME" / "music: NAME" instead of playing.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; private set; }
        public int frequency { get; private set; } = 44100;
        public int channels { get; private set; } = 1;
        public int samples => (int)(length * frequency);
        AudioClip() { }

        /// <summary>Stand-in only: a silent clip of that name and length in seconds.</summary>
        public static AudioClip Create(string name, float length) => new AudioClip { name = name, length = length };
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency, channels = channels, frequency = frequency };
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
        public float pitch { get; set; } = 1;
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        // Playing for clip.length seconds of unscaled time (or until Stop when looping).
        public bool isPlaying => playing && !paused && clip != null && (loop || Engine.unscaledTime < start + clip.length);
        public float time => playing && clip != null ? (float)((paused ? pausedAt : Engine.unscaledTime) - start) % System.Math.Max(clip.length, 1e-3f) : 0;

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
        public void PlayOneShot(AudioClip c) => PlayOneShot(c, 1);
        public void PlayOneShot(AudioClip c, float volumeScale) { if (c != null) Engine.Print("sound: " + c.name); }
        public static void PlayClipAtPoint(AudioClip c, Vector3 position) { if (c != null) Engine.Print("sound: " + c.name); }
    }
}
