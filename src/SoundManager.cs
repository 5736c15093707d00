/*
 * Keeps one persistent sound manager that builds an AudioSource per configured sound and plays or
 * stops sounds by name. Awake copies each entry's clip, volume, pitch and loop into a source added
 * to its own GameObject. ResetSetting then starts or stops the entry named BGM from a saved
 * preference.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Obdatec;
using Obdatec.Extend;

[Serializable]
public class Sound_QQCMG
{

    public string name;

    public AudioClip clip;

    [Range(0f, 1f)]
    public float volume;
    [Range(0f, 1f)]
    public float pitch;

    [HideInInspector]
    public AudioSource source;

    public bool loop;
}
public class SoundManager_QQCMG : MonoBehaviour
{
    #region
    public Sound_QQCMG[] sounds_QQCMG;
    public static SoundManager_QQCMG _soundManager;
    /// <summary>
    /// The first instance becomes the shared one and later copies destroy their own GameObject and
    /// set up nothing.
    /// </summary>
    private void Awake()
    {
        if (_soundManager == null)
        {
            _soundManager = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
        #endregion
        #region 设置声音参数
        foreach (Sound_QQCMG s in sounds_QQCMG)
        {
            s.source = gameObject.AddComponent<AudioSource>();

            s.source.clip = s.clip;

            s.source.volume = s.volume;
            s.source.pitch = s.pitch;
            s.source.loop = s.loop;


        }
        ResetSetting();
        #endregion
    }

    private void Start()
    {
        ADManager.Instance.OpenAd("banner");
    }
    public void ResetSetting()
    {
        // GetInt returns 0 for a missing key, so music plays by default and any other stored value
        // stops it.
        if (PlayerPrefs.GetInt("squarebird_ismusic") == 0)
        {
            UnityEngine.Debug.Log("kkkkk");
            play("BGM");
        }
        else
        {
            UnityEngine.Debug.Log("kkkkkofffff");
            stop("BGM");
        }
    }
    public void play(string name)
    {
        UnityEngine.Debug.Log("11111111play" + name);
        // The name must match an entry exactly; Array.Find returns the first match, or null when
        // none matches.
        Sound_QQCMG s = Array.Find(sounds_QQCMG, Sound => Sound.name == name);
        s.source.Play();
    }
    public void stop(string name)
    {
        Sound_QQCMG s = Array.Find(sounds_QQCMG, Sound => Sound.name == name);
        s.source.Stop();

    }

    public static void PlayBtn() { }
}
