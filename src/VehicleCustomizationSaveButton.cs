using UnityEngine;
using UnityEngine.UI;

public class VehicleCustomizationSaveButton : MonoBehaviour {
	
	//on save button click - closes the customization panels and the customization menu
	public void OnSaveButtonClick() {

        // Every panel flag is cleared before the closing animation plays and the menu closes.
        UIManagerGame.instance.ColorPanelActive = false;
        UIManagerGame.instance.StickerPanelActive = false;
		UIManagerGame.instance.HubcapPanelActive = false;
		UIManagerGame.instance.SpecialPanelActive = false;
        AnimationManager.instance.PlayVehicleCustomization(false);

		VehicleCustomization.instance.OnCloseButtonClick ();
    }
}
