/*
 * Binds a list entry to a VPlaylist and shows the playlist's name both on its label and as the
 * GameObject's name.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Valinta
{
    public class ValintaSelectable : MonoBehaviour
    {
        public VPlaylist AssignedPlaylist;

        [SerializeField]
        private Text PlaylistName;

        public void SetInfo(VPlaylist playlist)
        {
            AssignedPlaylist = playlist;
            PlaylistName.text = AssignedPlaylist.Name;
            gameObject.name = AssignedPlaylist.Name;
        }
    }
}
