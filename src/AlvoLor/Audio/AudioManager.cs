/*
 * Keeps per-category volumes in memory, falling back to PlayerPrefs, and plays 2D clips on new
 * objects. SetVolume changes only the in-memory value; SaveVolumes writes each changed category to
 * keys like "VolumeMusic", then saves.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AlvoLor.Audio
{
    public static class AudioManager
    {
        private static readonly Dictionary<AudioCategory, float> volumes = new Dictionary<AudioCategory, float>();

        public static AudioSource PlayClip2D(AudioClip clip, bool loop)
        {
            // Each call makes a new GameObject named after the clip; nothing here destroys it.
            AudioSource source = new GameObject(clip.name).AddComponent<AudioSource>();
            source.clip = clip;
            source.loop = loop;
            source.Play();
            return source;
        }

        public static float GetVolume(AudioCategory category)
        {
            float volume;
            // A category never set reads its saved value, or 1 when nothing was saved.
            return volumes.TryGetValue(category, out volume) ? volume : PlayerPrefs.GetFloat("Volume" + category, 1);
        }

        public static void SetVolume(AudioCategory category, float volume)
        {
            volumes[category] = volume;
        }

        public static void SaveVolumes()
        {
            foreach (KeyValuePair<AudioCategory, float> pair in volumes)
            {
                PlayerPrefs.SetFloat("Volume" + pair.Key, pair.Value);
            }
            PlayerPrefs.Save();
        }
    }
}
