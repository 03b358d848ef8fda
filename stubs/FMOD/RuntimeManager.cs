// Stand-in for the FMOD sound engine's Unity integration (FMODUnity): plays nothing, records what was played.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FMODUnity
{
    // Marks a string field as an FMOD event path.
    [AttributeUsage(AttributeTargets.Field)]
    public class EventRefAttribute : Attribute
    {
    }

    public static class RuntimeManager
    {
        // Test hooks: every event path played (one-shots and started instances), every instance created.
        public static readonly List<string> Played = new List<string>();
        public static readonly List<FMOD.Studio.EventInstance> Instances = new List<FMOD.Studio.EventInstance>();

        public static void PlayOneShot(string path, Vector3 position = default(Vector3))
        {
            Played.Add(path);
        }

        public static FMOD.Studio.EventInstance CreateInstance(string path)
        {
            FMOD.Studio.EventInstance instance = new FMOD.Studio.EventInstance(path);
            Instances.Add(instance);
            return instance;
        }
    }
}
