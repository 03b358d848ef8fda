/*
 * Holds the language code that LanguageSelector reads when this button is the sender.
 */
using UnityEngine;

public class LanguageButton : MonoBehaviour {

	public string LanguageCode;
}
