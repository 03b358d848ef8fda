/*
 * Turns the character camera off while this panel is enabled and back on when it is disabled.
 */
using UnityEngine;

public class SettinsPanelScript : MonoBehaviour {

    private void OnEnable()
    {
        CharacterSettings.instance.enableCamera(false);
    }

    private void OnDisable()
    {
        CharacterSettings.instance.enableCamera(true);
    }

    

}
