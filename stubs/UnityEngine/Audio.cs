// Stand-in for UnityEngine's AudioSource and AudioClip. No sound: a source keeps its settings and
// whether it plays, which is true from Play until the clip's length has passed on the unscaled
// clock (divided by pitch) unless it loops. A playOnAwake source with a clip plays when it is enabled.
using System;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; private set; }
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }

        AudioClip() { }

        /// <summary>As Unity's: a clip of lengthSamples samples at frequency Hz (length = lengthSamples / frequency).</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
            => new AudioClip
            {
                name = name, samples = lengthSamples, channels = channels, frequency = frequency,
                length = frequency > 0 ? (float)lengthSamples / frequency : 0
            };

        /// <summary>For the host: a clip with a name and a length in seconds.</summary>
        public static AudioClip Create(string name, float lengthSeconds)
            => Create(name, (int)Math.Round(lengthSeconds * 44100), 1, 44100, false);
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;
        public float volume = 1f;
        public float pitch = 1f;
        public bool playOnAwake = true;
        public Audio.AudioMixerGroup outputAudioMixerGroup;

        [NonSerialized] bool playing;
        [NonSerialized] double startedAt;

        /// <summary>True from Play until the clip's length has passed (never ending while loop is on), while enabled.</summary>
        public bool isPlaying
        {
            get
            {
                if (!playing || clip == null || !isActiveAndEnabled) return false;
                if (loop) return true;
                float p = Math.Abs(pitch);
                if (p < 1e-6f) return true;
                if (Time.unscaledTimeAsDouble - startedAt + 1e-6 >= clip.length / p) playing = false;
                return playing;
            }
        }

        public void Play()
        {
            if (clip == null || !isActiveAndEnabled) return;
            playing = true;
            startedAt = Time.unscaledTimeAsDouble;
        }

        public void Stop() => playing = false;

        internal protected override void OnEnabledChanged(bool on)
        {
            base.OnEnabledChanged(on);
            if (on && playOnAwake) Play();
            else if (!on) playing = false;
        }
    }
}
