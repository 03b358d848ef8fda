using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

using System.Linq;
using Newtonsoft.Json;
using UnityEngine.EventSystems;

/// <summary>
/// Screen to state the purchasing status
/// </summary>
public class InAppMask : MonoBehaviour
{
    /// <summary>
    /// text for displaying purchasing status
    /// </summary>
    public Text DescText;

    /// <summary>
    /// Button to close the popup
    /// </summary>
    public Button ContinueButton;
    /// <summary>
    /// Set only by Failed; focus is restored on close only after a failure.
    /// </summary>
    bool IsFailed;

    void OnEnable()
    {
        // Remembers the selection that opened the overlay so it can be restored.
        UIManagerGame.instance.LastPressed = EventSystem.current.currentSelectedGameObject;
        DescText.text = Bellaria.Localization.BellariaLanguageManager.GetText("Common.Processing");
        ContinueButton.gameObject.SetActive(false);
        IsFailed = false;
    }

    void OnDisable()
    {
        if (IsFailed)
        {
            EventSystem.current.SetSelectedGameObject(UIManagerGame.instance.LastPressed);
        }
    }

    /// <summary>
    /// this invokes when error occured from purchasing client.
    /// </summary>
    public void Failed()
    {
        DescText.text = Bellaria.Localization.BellariaLanguageManager.GetText("Purchase.Failed");
        ContinueButton.gameObject.SetActive(true);
        // The short delay lets the newly activated button receive focus after the selection is
        // cleared.
        ContinueButton.GetComponent<GetFocus>().GetFocusDelay(0.1f);
        IsFailed = true;
    }
}
