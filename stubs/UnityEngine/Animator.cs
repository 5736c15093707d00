// Stand-in for UnityEngine's Animator, AnimationClip, AnimatorClipInfo, AnimationCurve and Keyframe.
// The Animator plays no motion: it keeps the current state's name and the time spent in it. The
// host describes the states that a controller would hold (AddState: clip name, length, the state
// that follows when the clip ends) and the entry state (defaultState); a state never described has
// a clip of its own name, one second long. Animation events are the host's calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class AnimationClip : Object
    {
        public float length { get; internal set; }
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; internal set; }
        public float weight { get; internal set; }
    }

    public class Animator : Behaviour
    {
        [Serializable]
        class State
        {
            public string clipName;
            public float length;
            public string next;
        }

        static Animator()
        {
            // Unity updates animators after the scripts' Update and before LateUpdate.
            Engine.AfterUpdate += () =>
            {
                foreach (var a in Engine.components.OfType<Animator>().ToList())
                    if (a.isActiveAndEnabled) a.Advance(Time.deltaTime);
            };
        }

        /// <summary>The entry state: the state the animator is in until Play (host-set).</summary>
        public string defaultState;
        Dictionary<string, State> states = new Dictionary<string, State>();

        [NonSerialized] string state;
        [NonSerialized] float stateTime;
        [NonSerialized] readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        /// <summary>Every state that Play was asked for, in order (host-side record).</summary>
        [NonSerialized] public readonly List<string> playedStates = new List<string>();

        /// <summary>The name of the state the animator is in (defaultState until Play).</summary>
        public string currentState => state ?? defaultState;
        /// <summary>Seconds spent in the current state.</summary>
        public float currentStateTime => stateTime;

        /// <summary>Host: describes a state of the controller: its clip's name (default: the state's),
        /// its length in seconds, and the state it moves on to when the clip ends (null: it stays).</summary>
        public Animator AddState(string stateName, float length = 1f, string clipName = null, string next = null)
        {
            states[stateName] = new State { clipName = clipName ?? stateName, length = length, next = next };
            return this;
        }

        /// <summary>Enters the state from its start.</summary>
        public void Play(string stateName)
        {
            playedStates.Add(stateName);
            state = stateName;
            stateTime = 0;
        }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            var name = currentState;
            if (name == null) return new AnimatorClipInfo[0];
            var d = Describe(name);
            if (!clips.TryGetValue(d.clipName, out var clip))
                clips[d.clipName] = clip = new AnimationClip { name = d.clipName, length = d.length };
            return new[] { new AnimatorClipInfo { clip = clip, weight = 1f } };
        }

        State Describe(string stateName)
            => states.TryGetValue(stateName, out var s) ? s : new State { clipName = stateName, length = 1f };

        void Advance(float dt)
        {
            var name = currentState;
            if (name == null) return;
            stateTime += dt;
            var d = Describe(name);
            if (d.next != null && d.length > 0 && stateTime >= d.length)
            {
                state = d.next;
                stateTime -= d.length;
            }
        }

        internal protected override void OnEnabledChanged(bool on)
        {
            base.OnEnabledChanged(on);
            // Deactivating the object sends the animator back to its entry state, as Unity does.
            if (!on && !gameObject.activeInHierarchy) { state = null; stateTime = 0; }
        }
    }

    [Serializable]
    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public Keyframe(float time, float value) : this(time, value, 0, 0) { }
        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
        }
    }

    /// <summary>Keys joined by cubic Hermite segments with the keys' tangents; clamped outside the keys.</summary>
    [Serializable]
    public class AnimationCurve
    {
        Keyframe[] m_keys = new Keyframe[0];

        public AnimationCurve() { }
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public Keyframe[] keys
        {
            get => (Keyframe[])m_keys.Clone();
            set => m_keys = (value ?? new Keyframe[0]).OrderBy(k => k.time).ToArray();
        }

        public float Evaluate(float time)
        {
            var k = m_keys;
            if (k.Length == 0) return 0;
            if (time <= k[0].time) return k[0].value;
            if (time >= k[k.Length - 1].time) return k[k.Length - 1].value;
            int i = 0;
            while (time > k[i + 1].time) i++;
            Keyframe a = k[i], b = k[i + 1];
            float dt = b.time - a.time;
            if (dt <= 0) return b.value;
            if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
            float t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
            return (2 * t3 - 3 * t2 + 1) * a.value + (t3 - 2 * t2 + t) * dt * a.outTangent
                 + (-2 * t3 + 3 * t2) * b.value + (t3 - t2) * dt * b.inTangent;
        }
    }
}
