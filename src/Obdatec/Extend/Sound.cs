/*
 * Mutes every audible AudioSource in the scene and records it in a shared static list, so
 * SoundOpen unmutes only those; each SoundMute call clears the list first, so only the latest
 * batch is restored.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

namespace Obdatec.Extend
{
    class Sound
    {


        /// <summary>
        /// 静音
        /// </summary>
        public static void SoundMute()
        {
            audioSources.Clear();
            AudioSource [] tempAudioSource = UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
            foreach (AudioSource source in tempAudioSource)
            {
                if (source != null )
                {
                    // Sources already muted are skipped, so they stay muted after SoundOpen.
                    if (!source.mute)
                    {
                        audioSources.Add(source);
                        source.mute = true;
                    }
                   
                }
            }
        }

        public static void SoundOpen()
        {
            foreach (AudioSource source in audioSources)
            {
                // Sources destroyed since muting compare equal to null and are skipped.
                if (source != null)
                {
                    source.mute = false;
                }
            }
        }

        static List<AudioSource> audioSources = new List<AudioSource>();


    }
}
