/*
 * Plays clips over each other through a growing pool of AudioSources on this GameObject. The idle
 * and in-use collections follow the same reuse logic as AudioManager.Play, and new sources are
 * routed to GameManager's sound mixer group.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioSourcePooled : MonoBehaviour
{
    List<AudioSource> inUseSources = new List<AudioSource>();
    Queue<AudioSource> availableSources = new Queue<AudioSource>();

    public void Play(AudioClip clip)
    {
        //Reset sources that are not anymore in use
        for (int i = inUseSources.Count - 1; i >= 0; i--)
        {
            // Walking backwards lets finished sources be removed without skipping the entries
            // after them.
            if (!inUseSources[i].isPlaying)
            {
                availableSources.Enqueue(inUseSources[i]);
                inUseSources.RemoveAt(i);
            }
        }
        
        //Create new audio source if there is no available one
        if (availableSources.Count == 0)
        {
            // A new source is created only when no idle source is left, so the pool size equals
            // the most clips ever playing at once.
            var newInUseSource = gameObject.AddComponent<AudioSource>();
            newInUseSource.outputAudioMixerGroup = GameManager.instance.soundMixer;
            newInUseSource.playOnAwake = false;
            availableSources.Enqueue(newInUseSource);
        }
        
        var source = availableSources.Dequeue();
        inUseSources.Add(source);
        source.clip = clip;
        source.Play();
    }
}
