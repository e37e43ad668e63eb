/*
 * The clips of the current language by name. There are no recordings here: each clip is a blank
 * placeholder made on first request and kept, 3 s for a voice line ("hp - N", "b-N") and 2 s for
 * any other sound.
 */
using System.Collections.Generic;
using UnityEngine;

public static class LanguageAudio
{
    static readonly Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

    /// <summary>The clip of that name, never null; load changes nothing here.</summary>
    public static AudioClip GetSoundByName(string name, bool load = false)
    {
        string key = Languages.GetLanguage() + "/" + name;
        AudioClip clip;
        if (!clips.TryGetValue(key, out clip))
        {
            float length = name.StartsWith("hp - ") || name.StartsWith("b-") ? 3f : 2f;
            clip = clips[key] = AudioClip.Create(name, length);
        }
        return clip;
    }
}
