/*
 * Plays the game's sounds and background music from one object that lives across scenes. Awake
 * keeps only the first instance, builds the sound-type-to-clip table and creates a looping music
 * source. Clips play through a pool of extra AudioSources that grows as needed. The sound and
 * music switches are saved in PlayerPrefs. Whenever a switch changes, and once in Start, they are
 * turned into mixer volumes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class AudioManager : MonoBehaviour
{
    public enum SoundType
    {
        babyCry,
        babyLaugh,
        buttonClick,
        dailyGift,
        getCouns,
        konfeti,
        swish,
        tick,
        wrongAnswer,
        correctAnswer,
        snap
    }

    public bool SoundOn
    {
        // A missing key reads as 1, so sound and music start on for a new player.
        get => PlayerPrefs.GetInt("soundOn", 1) == 1;
        set
        {
            PlayerPrefs.SetInt("soundOn", value ? 1 : 0);
            SetSoundSettings();
        }
    }
    
    public bool MusicOn
    {
        get => PlayerPrefs.GetInt("musicOn", 1) == 1;
        set
        {
            PlayerPrefs.SetInt("musicOn", value ? 1 : 0);
            SetSoundSettings();
        }
    }

    [NonSerialized] public AudioSource audioSource;

    [NonSerialized] public AudioSource musicSource;
    
    public AudioMixer masterMixer;
    public AudioMixerGroup musicGroup;
    public AudioMixerGroup soundGroup;

    [Header("Audio Clips")] public AudioClip music;
    public AudioClip babyCryingSounr;
    public AudioClip babyLaughSound;
    public AudioClip buttonClickSound;
    public AudioClip dailyGiftSound;
    public AudioClip getCoinsSound;
    public AudioClip konfetiSound;
    public AudioClip swishSound;
    public AudioClip tickSound;
    public AudioClip wrongAnswerSound;
    public AudioClip correctAnswerSound;
    public AudioClip snapSound;

    private Dictionary<SoundType, AudioClip> sounds;

    public static AudioManager instance;

    public void MuteMusic(bool mute)
    {
        musicSource.mute = mute;
    }

    public void SetSoundOn(bool on)
    {
        // The check skips the PlayerPrefs write and the mixer update when the value is already the
        // same.
        if (SoundOn != on)
            SoundOn = on;
    }

    public void SetMusicOn(bool on)
    {
        if (MusicOn != on)
            MusicOn = on;
    }

    public static void PlaySnap()
    {
        // Works only after Awake has set instance; before that, instance is null and the call
        // throws.
        instance.PlaySound(SoundType.snap);
    }

    void Awake()
    {
        //Singleton
        if (instance == null)
        {
            // The first AudioManager to wake becomes the shared instance. Any later copy destroys
            // its own GameObject and returns before it builds clips or sources.
            instance = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);
        
        // PlaySound looks clips up directly in this table, so every enum value needs an entry here
        // or the lookup throws. An unassigned clip field maps to null.
        sounds = new Dictionary<SoundType, AudioClip>()
        {
            {SoundType.babyCry, babyCryingSounr},
            {SoundType.babyLaugh, babyLaughSound},
            {SoundType.buttonClick, buttonClickSound},
            {SoundType.dailyGift, dailyGiftSound},
            {SoundType.getCouns, getCoinsSound},
            {SoundType.konfeti, konfetiSound},
            {SoundType.swish, swishSound},
            {SoundType.tick, tickSound},
            {SoundType.wrongAnswer, wrongAnswerSound},
            {SoundType.correctAnswer, correctAnswerSound},
            {SoundType.snap, snapSound}
        };
        
        audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.playOnAwake = false;
        audioSource.outputAudioMixerGroup = soundGroup;
        
        musicSource = gameObject.AddComponent<AudioSource>();
        musicSource.playOnAwake = false;
        musicSource.clip = music;
        musicSource.loop = true;
        
        // Music begins right away, but the mute settings only reach the mixer in Start. Until then
        // the mixer's own default levels apply.
        musicSource.Play();
        musicSource.outputAudioMixerGroup = musicGroup;
    }

    void Start()
    {
        SetSoundSettings();
    }

    void SetSoundSettings()
    {
        // Volumes are in decibels: 0 is full level and -80 is practically silent. The mixer must
        // expose parameters named "musicvol" and "soundvol".
        masterMixer.SetFloat("musicvol", MusicOn ? 0 : -80);
        masterMixer.SetFloat("soundvol", SoundOn ? 0 : -80);
    }

    public void PlaySound(SoundType sound)
    {
        Play(sounds[sound]);
    }
    
    /// <summary>
    /// The pool holds busy sources in this list and idle, reusable ones in the queue; it never
    /// shrinks.
    /// </summary>
    List<AudioSource> inUseSources = new List<AudioSource>();
    Queue<AudioSource> availableSources = new Queue<AudioSource>();

    public void Play(AudioClip clip)
    {
        //Reset sources that are not anymore in use
        for (int i = inUseSources.Count - 1; i >= 0; i--)
        {
            // Finished sources return to the idle queue. Walking the list backwards means RemoveAt
            // never shifts an entry that hasn't been checked yet.
            if (!inUseSources[i].isPlaying)
            {
                availableSources.Enqueue(inUseSources[i]);
                inUseSources.RemoveAt(i);
            }
        }
        
        //Create new audio source if there is no available one
        if (availableSources.Count == 0)
        {
            // A new source is added only when nothing is idle. For example, three overlapping
            // clips create three sources, and later calls reuse them once they finish.
            var newInUseSource = gameObject.AddComponent<AudioSource>();
            // Pooled sources are routed to GameManager's soundMixer group, not this component's
            // soundGroup field.
            newInUseSource.outputAudioMixerGroup = GameManager.instance.soundMixer;
            newInUseSource.playOnAwake = false;
            availableSources.Enqueue(newInUseSource);
        }
        
        var source = availableSources.Dequeue();
        inUseSources.Add(source);
        source.clip = clip;
        source.Play();
    }

    public void Stop(AudioClip clip)
    {
        // This stops every busy source playing the given clip. The stopped sources stay in the
        // in-use list until the next Play call moves them back to the idle queue.
        for (int i = 0; i < inUseSources.Count; i++)
        {
            if (inUseSources[i].isPlaying && inUseSources[i].clip == clip)
            {
                inUseSources[i].Stop();
            }
        }
    }
}
