using FMOD.Studio;
using FMODUnity;

namespace Bellaria.FMOD
{
    /// <summary>
    /// One FMOD event, optionally with a parameter set each time it plays. It does not look at
    /// SoundManager.SFXEnabled; the caller does.
    /// </summary>
    public class BellariaSound
    {
        public string EventPath;
        public string Parameter;

        public BellariaSound(string eventPath)
        {
            EventPath = eventPath;
        }

        /// <summary>
        /// startNow plays the event at once with the parameter at 0.
        /// </summary>
        public BellariaSound(string eventPath, string parameter, bool startNow)
        {
            EventPath = eventPath;
            Parameter = parameter;
            if (startNow)
                PlayOneShot(0f);
        }

        public void PlayOneShot()
        {
            PlayOneShot(0f);
        }

        public void PlayOneShot(float parameterValue)
        {
            if (string.IsNullOrEmpty(Parameter))
            {
                RuntimeManager.PlayOneShot(EventPath);
                return;
            }
            // A parameter needs an instance; it is released at once and lives until the sound ends.
            EventInstance sound = RuntimeManager.CreateInstance(EventPath);
            sound.setParameterValue(Parameter, parameterValue);
            sound.start();
            sound.release();
        }
    }
}
