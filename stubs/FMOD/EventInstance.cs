// Stand-in for the FMOD Studio API (FMOD.Studio): an event instance that plays nothing; a started one is recorded as played.
namespace FMOD.Studio
{
    public enum STOP_MODE
    {
        ALLOWFADEOUT,
        IMMEDIATE
    }

    public class EventInstance
    {
        private readonly string path;
        private bool released;

        internal EventInstance(string path)
        {
            this.path = path;
        }

        public void start()
        {
            if (!released)
            {
                FMODUnity.RuntimeManager.Played.Add(path);
            }
        }

        public void stop(STOP_MODE mode)
        {
        }

        // As in FMOD, a released instance that is playing plays to its end; the handle is no longer usable.
        public void release()
        {
            released = true;
        }

        public void setParameterValue(string name, float value)
        {
        }

        public void setPaused(bool paused)
        {
        }
    }
}
