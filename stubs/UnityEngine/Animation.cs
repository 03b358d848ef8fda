// Stands in for the Unity engine's Animator (keeps its parameters and current state, no state machine) and ParticleSystem (play state only, no particles).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AnimatorUpdateMode
    {
        UnscaledTime = 2
    }

    public struct AnimatorStateInfo
    {
        internal string m_Name;
        internal float m_NormalizedTime;
        internal float m_Length;

        public bool IsName(string name)
        {
            // Only the bare state name or that name under "Base Layer." matches here; Unity's
            // IsName also accepts the full path of a state on any other layer.
            return m_Name != null && (name == m_Name || name == "Base Layer." + m_Name);
        }
    }

    public class Animator : Behaviour
    {
        // One parameter or layer state; kept in lists so that Instantiate gives each copy its own values.
        struct Entry
        {
            public string name;
            public float number;
            public bool flag;
            public float start;
        }

        public float speed = 1f;
        public AnimatorUpdateMode updateMode;
        // State length in seconds, for normalizedTime.
        public float stateLength = 1f;
        List<Entry> parameters = new List<Entry>();
        List<Entry> layers = new List<Entry>();

        Entry Get(string name)
        {
            foreach (Entry e in parameters) if (e.name == name) return e;
            return new Entry { name = name };
        }

        /// <summary>
        /// Setting a name that was never seen adds it silently, and Get on an unknown name gives
        /// false or zero silently; Unity logs a warning that the parameter does not exist.
        /// </summary>
        void Set(string name, float number, bool flag)
        {
            Entry e = new Entry { name = name, number = number, flag = flag };
            for (int i = 0; i < parameters.Count; i++) if (parameters[i].name == name) { parameters[i] = e; return; }
            parameters.Add(e);
        }

        public void SetFloat(string name, float value) { Set(name, value, false); }
        public void SetBool(string name, bool value) { Set(name, 0f, value); }
        public bool GetBool(string name) { return Get(name).flag; }

        // A trigger is a bool that stays set until reset (no transition consumes it here).
        public void SetTrigger(string name) { Set(name, 0f, true); }

        float Now { get { return updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledTime : Time.time; } }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            AnimatorStateInfo info = new AnimatorStateInfo();
            if (layerIndex < layers.Count && layers[layerIndex].name != null)
            {
                info.m_Name = layers[layerIndex].name;
                info.m_Length = stateLength;
                info.m_NormalizedTime = stateLength > 0f ? (Now - layers[layerIndex].start) * speed / stateLength : 0f;
            }
            return info;
        }
    }

    [RequireComponent(typeof(ParticleSystemRenderer))]
    public class ParticleSystem : Component
    {
        public float startSize = 1f;
        public float startLifetime = 5f;
        public float duration = 5f;
        public bool loop = true;
        public float time;
        bool playing;
        bool paused;

        public bool isPlaying { get { return playing && !paused; } }

        IEnumerable<ParticleSystem> Systems(bool withChildren)
        {
            if (!withChildren) return new[] { this };
            return GetComponentsInChildren<ParticleSystem>(true);
        }

        public void Play() { Play(true); }
        public void Play(bool withChildren) { foreach (ParticleSystem p in Systems(withChildren)) { p.playing = true; p.paused = false; } }

        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { foreach (ParticleSystem p in Systems(withChildren)) { p.playing = false; p.paused = false; p.time = 0f; } }

        // Fast-forwards by t seconds and leaves the system paused, as Unity does.
        public void Simulate(float t, bool withChildren = true, bool restart = true, bool fixedTimeStep = true)
        {
            foreach (ParticleSystem p in Systems(withChildren))
            {
                p.time = (restart ? 0f : p.time) + t;
                if (!p.loop && p.time > p.duration) p.time = p.duration;
                p.playing = true;
                p.paused = true;
            }
        }
    }

    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;

        public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
    }

    // A curve through its keys, evaluated by straight lines between them and held flat beyond the ends.
    public class AnimationCurve
    {
        /// <summary>
        /// A public array here, so changing an element changes the curve at once, without
        /// re-sorting; in Unity, keys returns a copy and only assigning a whole array changes the
        /// curve.
        /// </summary>
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = (Keyframe[])keys.Clone();
            Array.Sort(this.keys, (a, b) => a.time.CompareTo(b.time));
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float slope = timeEnd != timeStart ? (valueEnd - valueStart) / (timeEnd - timeStart) : 0f;
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, slope), new Keyframe(timeEnd, valueEnd, slope, 0f));
        }

        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0f;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
            {
                if (time <= keys[i].time)
                {
                    Keyframe a = keys[i - 1], b = keys[i];
                    // Tangents are ignored here, so eased keys still give straight segments; Unity
                    // interpolates each segment using the keys' tangents.
                    return Mathf.LerpUnclamped(a.value, b.value, (time - a.time) / (b.time - a.time));
                }
            }
            return keys[keys.Length - 1].value;
        }
    }
}
