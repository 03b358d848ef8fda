/*
 * Shows the application version in this object's Text each time it is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

// Displays the current version
public class VersionNumber : MonoBehaviour {

    void OnEnable () {
        Text text = GetComponent<Text>();
        text.text = "Version " + Application.version;
	}
}
