// Stand-in for UnityEngine.Audio's AudioMixer and AudioMixerGroup.
namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object { }
}
