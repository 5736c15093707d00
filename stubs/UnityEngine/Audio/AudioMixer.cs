// Stand-in for UnityEngine.Audio's AudioMixer and AudioMixerGroup. The mixer keeps the values of its
// exposed parameters; no sound.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object { }

    public class AudioMixer : Object
    {
        Dictionary<string, float> values = new Dictionary<string, float>();

        /// <summary>Sets an exposed parameter (kept for GetFloat).</summary>
        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }

        /// <summary>False while the parameter has never been set.</summary>
        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}
