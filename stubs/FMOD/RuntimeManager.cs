// Stand-in for the FMOD sound engine's Unity integration (FMODUnity): plays nothing, records what was played.
using System;
using System.Collections.Generic;

namespace FMODUnity
{
    // Marks a string field as an FMOD event path.
    [AttributeUsage(AttributeTargets.Field)]
    public class EventRefAttribute : Attribute
    {
    }

    public static class RuntimeManager
    {
        // Test hook: every event path played (one-shots and started instances).
        public static readonly List<string> Played = new List<string>();

        public static void PlayOneShot(string path)
        {
            Played.Add(path);
        }

        public static FMOD.Studio.EventInstance CreateInstance(string path)
        {
            return new FMOD.Studio.EventInstance(path);
        }
    }
}
