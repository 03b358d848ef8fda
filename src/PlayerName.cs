/*
 * Shows the saved nickname when the panel opens. Saving sends a menu analytics event, stores the
 * typed name, reads the stored value back into the field and marks the name as changed.
 */
using Bellaria.AnalyticsSystem;
using UnityEngine;
using UnityEngine.UI;

public class PlayerName : MonoBehaviour {
    public InputField NameInputField;
    public RectTransform SaveButton;
    public RectTransform CancelButton;

    public void OnEnable() {
        NameInputField.text = GameInfo.Nickname;
    }

    public void OnChangeNameButtonClick() {
        Bellaria.AnalyticsSystem.CustomAnalyticEvents.SendCustomData("MenuEvent", "menu", "SaveName");

        GameInfo.Nickname = NameInputField.text;
        NameInputField.text = GameInfo.Nickname;
        PlayerProgression.Statsit.NameChanged = true;

        GetComponent<GetFocus>().GetFocusDelay(0.1f);
    }
}
