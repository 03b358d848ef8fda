/*
 * Shows a purchase confirmation popup: ShowInAppNotification picks an item prefab and a localized
 * message by purchase type, places a copy under itemSpot and activates the object. Activation
 * turns on the particle object. Deactivation turns it off, destroys the placed copy, returns UI
 * focus to UIManagerGame's LastPressed and advances an EkkuPanel to its Thanks state if one
 * exists. EnableButtonFunction and DisableButtonFunction lock and unlock the exit button.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Bellaria.Localization;

public class InAppNotification : MonoBehaviour
{
    public GameObject megamanParticles;
    public Button ExitButton;
    public Text descriptionText;
    public RectTransform itemSpot;
    /// <summary>
    /// Indexed by purchase type in ShowInAppNotification, with index 0 as the fallback for unknown
    /// types, so the array needs at least seven entries.
    /// </summary>
    public RectTransform[] items;

    int oldPacketCount, newPacketCount;

    public void ShowInAppNotification(Enums.InAppPurchase InAppPurchase)
    {
        RectTransform chosenItem;

        switch (InAppPurchase)
        {
            case Enums.InAppPurchase.BuyChest:
                chosenItem = Instantiate(items[1]);
                descriptionText.text = BellariaLanguageManager.GetText("Purchase.NotificationBuyGifts");
                break;

            case Enums.InAppPurchase.SupportDevs:
                chosenItem = Instantiate(items[2]);
                descriptionText.text = BellariaLanguageManager.GetText("Purchase.NotificationSupportDevs");
                break;

            case Enums.InAppPurchase.ResetTimer:
                chosenItem = Instantiate(items[3]);              
                descriptionText.text = BellariaLanguageManager.GetText("Purchase.NotificationResetTimer");
                // Records where focus returns when the popup closes, because OnDisable selects
                // LastPressed.
                UIManagerGame.instance.LastPressed = UIManagerGame.instance.packetsButton.gameObject;
                break;

            case Enums.InAppPurchase.DoubleBoxes:
                chosenItem = Instantiate(items[4]);              
                descriptionText.text = BellariaLanguageManager.GetText("Purchase.NotificationDoubleGifts");
                UIManagerGame.instance.LastPressed = MenuEvents.instance.ContinueButton;
                break;

            case Enums.InAppPurchase.Dashboard:
                chosenItem = Instantiate(items[5]);
                descriptionText.text = BellariaLanguageManager.GetText("Purchase.NotificationCommon");
                break;

            case Enums.InAppPurchase.CharacterParts:
                chosenItem = Instantiate(items[6]);
                descriptionText.text = BellariaLanguageManager.GetText("Purchase.NotificationCommon");
                break;

            // Reuses the BuyChest prefab but shows a different message.
            case Enums.InAppPurchase.ComeBackChest:
                chosenItem = Instantiate(items[1]);
                descriptionText.text = BellariaLanguageManager.GetText("Purchase.NotificationComeBack");
                break;

            default:
                chosenItem = Instantiate(items[0]);
                descriptionText.text = BellariaLanguageManager.GetText("Common.Error");
                break;
        }

        // With worldPositionStays set to false, the prefab keeps its own local layout inside
        // itemSpot.
        chosenItem.transform.SetParent(itemSpot, false);
        gameObject.SetActive(true);
    }

    void OnEnable()
    {
        megamanParticles.SetActive(true);
    }

    void OnDisable()
    {
        megamanParticles.SetActive(false);
        // Removes the item copy that ShowInAppNotification placed, expected to be itemSpot's first
        // child.
        Destroy(itemSpot.GetChild(0).gameObject);
        EventSystem.current.SetSelectedGameObject(UIManagerGame.instance.LastPressed);

        // FindObjectOfType returns null when no active EkkuPanel exists, so the state change
        // happens only when one is in the scene.
        if (FindObjectOfType<EkkuPanel>() != null)
        {
            FindObjectOfType<EkkuPanel>().NextState(EkkuPanel.States.Thanks);
        }
    }

    public void EnableButtonFunction()
    {
        ExitButton.interactable = true;
        EventSystem.current.SetSelectedGameObject(ExitButton.gameObject);
    }

    public void DisableButtonFunction()
    {
        ExitButton.interactable = false;
        // Moves the pointer away and clears the current selection while the exit button is locked.
        MenuEvents.instance.HidePointer();
    }

    public void SetValues(int oldCount, int newCount)
    {
        oldPacketCount = oldCount;
        newPacketCount = newCount;
    }
}
