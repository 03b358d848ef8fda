// Stand-in for the Valinta music player SDK: a player that plays nothing; Stop and playlist names only.
using UnityEngine;

namespace Valinta
{
    public class VPlaylist
    {
        public string Name;
    }

    public class VPlayerController : MonoBehaviour
    {
        private static VPlayerController instance;

        public static VPlayerController Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<VPlayerController>();
                    if (instance == null)
                    {
                        instance = new GameObject("VPlayerController").AddComponent<VPlayerController>();
                        DontDestroyOnLoad(instance.gameObject);
                    }
                }
                return instance;
            }
        }

        // Nothing plays, so there is nothing to stop.
        public void Stop()
        {
        }
    }
}
