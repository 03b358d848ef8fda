// Stand-in for the FMOD Studio API (FMOD, FMOD.Studio): an event instance that keeps its state and parameters and plays nothing.
using System.Collections.Generic;

namespace FMOD
{
    public enum RESULT
    {
        OK,
        ERR_INVALID_HANDLE
    }
}

namespace FMOD.Studio
{
    public enum STOP_MODE
    {
        ALLOWFADEOUT,
        IMMEDIATE
    }

    public class EventInstance
    {
        // What the instance was asked to do, for tests to read.
        public string Path { get; private set; }
        public readonly Dictionary<string, float> Parameters = new Dictionary<string, float>();
        public bool Playing { get; private set; }
        public bool Paused { get; private set; }
        public bool Released { get; private set; }

        internal EventInstance(string path)
        {
            Path = path;
        }

        public RESULT start()
        {
            if (Released) return RESULT.ERR_INVALID_HANDLE;
            Playing = true;
            FMODUnity.RuntimeManager.Played.Add(Path);
            return RESULT.OK;
        }

        public RESULT stop(STOP_MODE mode)
        {
            if (Released) return RESULT.ERR_INVALID_HANDLE;
            Playing = false;
            return RESULT.OK;
        }

        // As in FMOD, a released instance that is playing plays to its end; the handle is no longer usable.
        public RESULT release()
        {
            if (Released) return RESULT.ERR_INVALID_HANDLE;
            Released = true;
            return RESULT.OK;
        }

        public RESULT setParameterValue(string name, float value)
        {
            if (Released) return RESULT.ERR_INVALID_HANDLE;
            Parameters[name] = value;
            return RESULT.OK;
        }

        public RESULT setPaused(bool paused)
        {
            if (Released) return RESULT.ERR_INVALID_HANDLE;
            Paused = paused;
            return RESULT.OK;
        }
    }
}
