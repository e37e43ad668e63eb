/*
 * Plays the sound bank by name. The clips come from LanguageAudio (the same clip whose length the
 * callers time on); a persistent object, made on first use, owns the AudioSources: one for the
 * music and one per sound or loop that plays at a time. A sequence plays its names one after
 * another with a pause between them. Pause stops the clock of all of them and raises PauseTween.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AudioController
{
    public static event Action<bool> PauseTween;

    static Player player;

    static Player P
    {
        get
        {
            if (player == null)
            {
                var go = new GameObject("AudioController");
                UnityEngine.Object.DontDestroyOnLoad(go);
                player = go.AddComponent<Player>();
            }
            return player;
        }
    }

    public static void PlaySound(string name)
    {
        P.Play(name, false);
    }

    public static void PlaySound(string[] names, float pause)
    {
        P.StartSequence(names, pause);
    }

    public static void PlaySoundLoop(string name)
    {
        P.Play(name, true);
    }

    public static bool IsSoundPlaying(string name)
    {
        return P.sources.Exists(s => s.isPlaying && s.clip.name == name);
    }

    public static void StopStreamPlayingByName(string name)
    {
        foreach (AudioSource s in P.sources)
            if (s.clip.name == name) s.Stop();
    }

    public static void PlayMusic(string name, AudioSource source = null)
    {
        if (source == null) source = P.music;
        source.clip = LanguageAudio.GetSoundByName(name, true);
        source.loop = true;
        source.Play();
    }

    public static void StopMusic(AudioSource source)
    {
        source.Stop();
    }

    public static void SetMusicVolume(float volume)
    {
        P.music.volume = volume;
    }

    public static void Pause(bool pause)
    {
        P.paused = pause;
        foreach (AudioSource s in new List<AudioSource>(P.sources) { P.music })
        {
            if (pause) s.Pause();
            else s.UnPause();
        }
        if (PauseTween != null) PauseTween(pause);
    }

    /// <summary>Stops everything left from the previous scene, the music too.</summary>
    public static void Release()
    {
        ReleaseStreams();
        P.music.Stop();
    }

    /// <summary>Stops the sounds, loops and sequences; the music goes on.</summary>
    public static void ReleaseStreams()
    {
        P.sequences.Clear();
        foreach (AudioSource s in P.sources) s.Stop();
    }

    class Sequence
    {
        public string[] names;
        public float pause, wait;
        public int next;
    }

    class Player : MonoBehaviour
    {
        public AudioSource music;
        public readonly List<AudioSource> sources = new List<AudioSource>();
        public readonly List<Sequence> sequences = new List<Sequence>();
        public bool paused;

        void Awake()
        {
            music = gameObject.AddComponent<AudioSource>();
        }

        public AudioClip Play(string name, bool loop)
        {
            // A paused source is not playing either, so none is reused while paused.
            AudioSource s = paused ? null : sources.Find(x => !x.isPlaying);
            if (s == null)
            {
                s = gameObject.AddComponent<AudioSource>();
                sources.Add(s);
            }
            s.clip = LanguageAudio.GetSoundByName(name, true);
            s.loop = loop;
            s.Play();
            return s.clip;
        }

        public void StartSequence(string[] names, float pause)
        {
            var seq = new Sequence { names = names, pause = pause };
            sequences.Add(seq);
            Advance(seq);
        }

        // Plays the next name and waits its length plus the pause; false when the list is done.
        bool Advance(Sequence seq)
        {
            if (seq.next >= seq.names.Length) return false;
            seq.wait = Play(seq.names[seq.next++], false).length + seq.pause;
            return true;
        }

        void Update()
        {
            if (paused) return;
            for (int i = sequences.Count - 1; i >= 0; i--)
            {
                Sequence seq = sequences[i];
                seq.wait -= Time.unscaledDeltaTime;
                if (seq.wait <= 0 && !Advance(seq)) sequences.Remove(seq);
            }
        }
    }
}
