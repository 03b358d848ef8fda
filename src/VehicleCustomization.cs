using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The vehicle customisation menu: its colour, sticker and hubcap buttons each open the carousel of
/// that kind; closing hides them and shows the saved choices on the car again.
/// </summary>
public class VehicleCustomization : MonoBehaviour
{
    public static VehicleCustomization instance;

    public Button ColorsButton, StickersButton, HubcapsButton;
    public GameObject ColorsPanel, StickersPanel, HubcapsPanel;

    void Awake()
    {
        instance = this;
    }

    public void OnColorsButtonClick()
    {
        Open(ColorsPanel);
        UIManagerGame.instance.ColorPanelActive = true;
    }

    public void OnStickersButtonClick()
    {
        Open(StickersPanel);
        UIManagerGame.instance.StickerPanelActive = true;
    }

    public void OnHubcapsButtonClick()
    {
        Open(HubcapsPanel);
        UIManagerGame.instance.HubcapPanelActive = true;
    }

    void Open(GameObject panel)
    {
        OnCloseButtonClick();
        panel.SetActive(true);
        AnimationManager.instance.PlayVehicleCustomization(true);
    }

    public void OnCloseButtonClick()
    {
        UIManagerGame.instance.ColorPanelActive = false;
        UIManagerGame.instance.StickerPanelActive = false;
        UIManagerGame.instance.HubcapPanelActive = false;
        ColorsPanel.SetActive(false);
        StickersPanel.SetActive(false);
        HubcapsPanel.SetActive(false);
        CustomizationManager.instance.HandleAllCustomizations();
    }
}
