/*
 * Shows the session's collected box count as "+N" when enabled; UpdateText shows it doubled, so 7
 * becomes "+14".
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemDoubleBoxes : MonoBehaviour {
    public Text CountText;

    void OnEnable() {
        CountText.text = "+" + Car.instance.CollectedBoxesThisSession;
    }

    public void UpdateText() {
        CountText.text = "+" + (Car.instance.CollectedBoxesThisSession * 2);
    }
}
