/*
 * Drives a vertical, wrapping carousel of UI items that snaps to one item and writes the chosen
 * index into GameManager for episodes, vehicles or car parts. Each frame, Update does one of two
 * things: while a drag runs it tracks the item nearest the center, otherwise it eases the content
 * toward the current item until the content stops moving. The scrolling method then moves items
 * that drift past the center to the other end of the ring. Drags, ScrollUp and ScrollDown all end
 * in EndDrag, which commits the selection, refreshes panels and leaves only the centered item
 * clickable. Item 0 stands for index -1, so an item's index is the GameManager index plus one.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Linq;

public class SwipeScrollSnapMenu : MonoBehaviour
{
	/// <summary>
	/// Last content position set by LerpToPartition; getting the same position again means the ease
	/// has settled.
	/// </summary>
	Vector2 oldPosition = new Vector2(0f, 0f);
	public RectTransform content;
	public RectTransform center;
	public Button ButtonUp, ButtonDown, ButtonClose;
	public Enums.SelectedScrollMenu menuType;
	/// <summary>
	/// Carousel items in order; Start reads the first two to get the spacing, so at least two are
	/// needed.
	/// </summary>
	public RectTransform[] partitions;
	Navigation CustomNav = new Navigation();

	/// <summary>
	/// minPartitionNum is the centered item, where 0 means a stored index of -1; partitionDistance
	/// is the spacing between neighbouring items, truncated to an int.
	/// </summary>
	int partitionDistance, minPartitionNum, partitionLenght;
	float InvokeRepeatingSpeed = 0.01f;
	/// <summary>
	/// canLerp lets Update keep easing toward the centered item; LerpToPartition clears it once the
	/// content stops moving.
	/// </summary>
	bool dragging, canLerp;
	/// <summary>
	/// Per-item gap to the center from the last scrolling pass, kept absolute here and signed in
	/// distReposition.
	/// </summary>
	float[] distance;
	float[] distReposition;

	//========================================================
	void Start () {
		//get the nr. of childs on start
		partitionLenght = partitions.Length;
		distance = new float[partitionLenght];
		distReposition = new float[partitionLenght];

		//distance calculator by comparing two positions
		partitionDistance = (int)Mathf.Abs(partitions[1].GetComponent<RectTransform>().anchoredPosition.y - partitions[0].GetComponent<RectTransform>().anchoredPosition.y);

		//Choose where to center from
		switch (menuType) {
		case Enums.SelectedScrollMenu.Episode:
			// A stored index of -1 centers item 0, and a stored index of 2 centers item 3.
			minPartitionNum = GameManager.SelectedEpisodeIndex + 1;
			break;
		case Enums.SelectedScrollMenu.Vehicle:
			minPartitionNum = GameManager.SelectedVehicleIndex + 1;
			break;
		case Enums.SelectedScrollMenu.CarColor:
			minPartitionNum = GameManager.SelectedColorIndex + 1;
			break;
		case Enums.SelectedScrollMenu.CarSticker:
			minPartitionNum = GameManager.SelectedStickerIndex + 1;
			break;
		case Enums.SelectedScrollMenu.CarHubcap:
			minPartitionNum = GameManager.SelectedHubcapIndex + 1;
			break;
		}

		// Order matters: owned parts are unlocked first, then only the centered item is made
		// clickable, then the play button is refreshed from the stored selection.
		ReleaseLocks ();
		buttonComponentController ();
		UIManagerGame.instance.PlayButtonEnabler ();
		// Gives this menu focus so the explicit navigation built by UpdateNavigation applies.
		EventSystem.current.SetSelectedGameObject (gameObject);

		canLerp = true;
	}

	//========================================================
	void Update(){
		if (dragging) {
			// On a tie the highest index wins, because later matches overwrite earlier ones.
			float minimalDistance = Mathf.Min (distance);
			for (int i = 0; i < partitions.Length; i++) {
				if (minimalDistance == distance [i]) {
					minPartitionNum = i;
				}
			}
			scrolling ();
		} else if (!dragging && canLerp) {
			//set to current carousel item
			LerpToPartition(-partitions[minPartitionNum].GetComponent<RectTransform>().anchoredPosition.y, partitionDistance/2);
			// Wraps items after the move so the ring stays continuous around the center.
			scrolling ();
		}
	}

	//Lerping. position represents the target y position of the content.
	void LerpToPartition(float position, float speed){
		// t grows with frame time and spacing. With spacing 100, Update passes speed 50, so a
		// 0.016 s frame covers 80% of the remaining gap. Mathf.Lerp clamps t at 1. Unscaled time
		// keeps snapping while timeScale is zero.
		float newY = Mathf.Lerp(content.anchoredPosition.y, position, Time.unscaledDeltaTime * speed);
		Vector2 newPosition = new Vector2(content.anchoredPosition.x, newY);

		content.anchoredPosition = newPosition;
		// Unity's Vector2 equality is approximate, so easing ends once a step barely changes the
		// position; Update then stops easing until something sets canLerp again.
		if (oldPosition == newPosition) {
			canLerp = false;
		} else {
			oldPosition = newPosition;
		}
	}

	void scrolling(){
		for (int i = 0; i < partitions.Length; i++) {
			// World-space vertical gap from the center to the item; positive means the item sits
			// below the center.
			distReposition[i] = center.GetComponent<RectTransform>().position.y - partitions[i].GetComponent<RectTransform>().position.y;
			distance[i] = Mathf.Abs(distReposition[i]);

			float X = partitions[i].GetComponent<RectTransform>().anchoredPosition.x;
			float Y = partitions[i].GetComponent<RectTransform>().anchoredPosition.y;

			//reset to top or bottom
			if (distReposition[i] > 6) {
				// An item more than 6 units below the center jumps up by the whole ring length:
				// with 5 items spaced 100 apart it moves 500 and lands at the top.
				Vector2 newPosition = new Vector2(X, Y + (partitionLenght * partitionDistance));
				partitions [i].GetComponent<RectTransform>().anchoredPosition = newPosition; 
			}
			if (distReposition[i] < -6) {
				// The mirror case: an item more than 6 units above the center drops by the ring
				// length to the bottom.
				Vector2 newPosition = new Vector2(X, Y - (partitionLenght * partitionDistance));
				partitions [i].GetComponent<RectTransform>().anchoredPosition = newPosition;
			}
		}
	}

	//These get assign as Listeners to the scrollmenu buttons
	//Scroll up
	public void ScrollUp()
	{
		// Wraps from the first item to the last, so 0 becomes partitionLenght - 1.
		minPartitionNum--;
		if (minPartitionNum < 0) {
			minPartitionNum = partitionLenght-1;
		}
		
		canLerp = true;
		// The new index is committed at once, before the content has finished easing to it.
		EndDrag ();
		EventSystem.current.SetSelectedGameObject (gameObject);
	}
	//Scroll down
	public void ScrollDown ()
	{
		// Wraps past the last item back to item 0.
		minPartitionNum++;
		if (minPartitionNum >= partitionLenght) {
			minPartitionNum = 0;
		}
		
		canLerp = true;
		EndDrag ();
		EventSystem.current.SetSelectedGameObject (gameObject);
	}
	public void startDrag ()
	{
		dragging = true;
		// Setting canLerp here means the content eases onto the nearest item once the drag ends.
		canLerp = true;
	}
	public void EndDrag ()
	{
		// Each menu type stores minPartitionNum - 1 in its own GameManager field.
		dragging = false;
		switch (menuType) {
		case Enums.SelectedScrollMenu.Episode:
			EpisodeButtonController ();
			break;
		case Enums.SelectedScrollMenu.Vehicle:
			VehicleButtonController ();
			break;
		case Enums.SelectedScrollMenu.CarColor:
			ColorButtonController ();
			break;
		case Enums.SelectedScrollMenu.CarSticker:
			StickerButtonController ();
			break;
		case Enums.SelectedScrollMenu.CarHubcap:
			HubcapButtonController ();
			break;
		}
		buttonComponentController ();
		UIManagerGame.instance.PlayButtonEnabler ();
	}

	/// <summary>
	/// Acts on the centered item. For episodes and vehicles it closes the open info panel, or else
	/// opens it for the stored selection, and does nothing while that selection is -1. For car
	/// parts it saves and moves focus back to the matching customization tab.
	/// </summary>
	public void ClickMe ()
	{
		switch (menuType) {
		case Enums.SelectedScrollMenu.Episode:
			if (GameManager.SelectedEpisodeIndex > -1) {
				if (AnimationManager.instance.animMenu.GetCurrentAnimatorStateInfo (0).IsName ("Menus Highscore")) {
					AnimationManager.instance.animMenu.SetTrigger ("BackToStart");
					UpdateNavigation (Enums.SelectedScrollMenu.None);
					EventSystem.current.SetSelectedGameObject (gameObject);
				} else {
					// The item index is the stored index plus one, as in Start.
					partitions [GameManager.SelectedEpisodeIndex + 1].GetComponent<EpisodeButton> ().OnClick ();
					UpdateNavigation (Enums.SelectedScrollMenu.Episode);

					// Which Hall of Fame entry gets focus depends on whether Facebook is enabled.
					if (GameManager.FacebookEnabled) {
						FindObjectOfType<HallOfFamePanel> ().UpdateNavigation (1);
					} else {
						FindObjectOfType<HallOfFamePanel> ().UpdateNavigation (0);
					}
				}
			}
			break;
		case Enums.SelectedScrollMenu.Vehicle:
			if (GameManager.SelectedVehicleIndex > -1) {
				if (AnimationManager.instance.animMenu.GetCurrentAnimatorStateInfo (0).IsName ("Menus Vehicle Info")) {
					AnimationManager.instance.animMenu.SetTrigger ("BackToStart");
					UpdateNavigation (Enums.SelectedScrollMenu.None);
					EventSystem.current.SetSelectedGameObject (gameObject);
				} else {
					partitions [GameManager.SelectedVehicleIndex + 1].GetComponent<VehicleButton> ().OnClick ();
					UpdateNavigation (Enums.SelectedScrollMenu.Vehicle);
				}
			}
			break;
		case Enums.SelectedScrollMenu.CarColor:
			ButtonClose.GetComponent<VehicleCustomizationSaveButton> ().OnSaveButtonClick ();
			EventSystem.current.SetSelectedGameObject (UIManagerGame.instance.GetComponent<VehicleCustomization> ().ColorsButton.gameObject);
			break;		
		case Enums.SelectedScrollMenu.CarSticker:
			ButtonClose.GetComponent<VehicleCustomizationSaveButton> ().OnSaveButtonClick ();
			EventSystem.current.SetSelectedGameObject (UIManagerGame.instance.GetComponent<VehicleCustomization> ().StickersButton.gameObject);
			break;		
		case Enums.SelectedScrollMenu.CarHubcap:
			ButtonClose.GetComponent<VehicleCustomizationSaveButton> ().OnSaveButtonClick ();
			EventSystem.current.SetSelectedGameObject (UIManagerGame.instance.GetComponent<VehicleCustomization> ().HubcapsButton.gameObject);
			break;		
		}
	}
	//this enables and disables the components of the buttons
	void buttonComponentController(){
		// GetComponentInParent finds a Button on the item itself or on its nearest ancestor.
		for (int i = 0; i < partitions.Length; i++) {
			if (i == minPartitionNum) {
				partitions [i].GetComponentInParent<Button> ().interactable = true;
			} else {
				partitions [i].GetComponentInParent<Button> ().interactable = false;
			}
		}
	}

	/// <summary>
	/// Disables the Button on each item itself; the SetStuff methods then re-enable only the
	/// selected one.
	/// </summary>
	void customButtonComponentController(){
		for (int i = 0; i < partitions.Length; i++) {
				partitions [i].GetComponent<Button> ().interactable = false;
		}
	}

	//called by a button()
	public void SetStuffEpisodes(){
		// Restores the selection saved before an event, then takes one easing step toward it.
		GameManager.SelectedEpisodeIndex = GameManager.SelectedEpisodeIndexBeforeEvent;
		minPartitionNum = GameManager.SelectedEpisodeIndex + 1;

		// A single step whose target is minPartitionNum times the spacing, with t equal to frame
		// time times the full spacing; with spacing 100, a 0.016 s frame gives 1.6, which Lerp
		// clamps to 1.
		LerpToPartition (minPartitionNum * partitionDistance, partitionDistance);
		scrolling ();
		
		customButtonComponentController ();
		partitions [GameManager.SelectedEpisodeIndex + 1].GetComponent<Button> ().interactable = true;
		UIManagerGame.instance.PlayButtonEnabler ();
	}

	//called by a button
	public void SetStuffVehicles(){
		// Same restore as SetStuffEpisodes, for vehicles.
		GameManager.SelectedVehicleIndex = GameManager.SelectedVehicleIndexBeforeEvent;

		minPartitionNum = GameManager.SelectedVehicleIndex + 1;
		
		LerpToPartition (minPartitionNum * partitionDistance, partitionDistance);
		scrolling ();
		
		customButtonComponentController ();
		partitions [GameManager.SelectedVehicleIndex + 1].GetComponent<Button> ().interactable = true;
		UIManagerGame.instance.PlayButtonEnabler ();
	}

	/// <summary>
	/// Rebuilds explicit navigation for this menu's Button: up and down always go to the arrow
	/// buttons, while left and right depend on which panel is open. CustomNav is a reused field, so
	/// any side the chosen case leaves unset keeps its earlier target.
	/// </summary>
	void UpdateNavigation (Enums.SelectedScrollMenu option)
	{
		CustomNav.mode = Navigation.Mode.Explicit;
		CustomNav.selectOnUp = ButtonUp;
		CustomNav.selectOnDown = ButtonDown;

		switch (option) {
		case Enums.SelectedScrollMenu.None:
			if (menuType == Enums.SelectedScrollMenu.Episode) {
				CustomNav.selectOnRight = UIManagerGame.instance.playButton;
				CustomNav.selectOnLeft = null;
			} else if (menuType == Enums.SelectedScrollMenu.Vehicle) {
				// Looks the object up by name on each call.
				CustomNav.selectOnRight = GameObject.Find ("Menu Button").GetComponent<Button> ();
				CustomNav.selectOnLeft = UIManagerGame.instance.playButton;
			}
			break;
		case Enums.SelectedScrollMenu.Episode:
			CustomNav.selectOnRight = FindObjectOfType<HallOfFamePanel> ().WeeklyTopTab;
			CustomNav.selectOnLeft = null;
			break;
		case Enums.SelectedScrollMenu.Vehicle:
			CustomNav.selectOnRight = null;
			// Left goes to the buy button while the unlock panel is showing, and to the hubcaps
			// tab otherwise.
			if (FindObjectOfType<VehicleInfoPanelScript> ().UnlockPanel.gameObject.activeInHierarchy) {
				CustomNav.selectOnLeft = FindObjectOfType<VehicleInfoPanelScript> ().BuyButton;
			} else {
				CustomNav.selectOnLeft = UIManagerGame.instance.GetComponent<VehicleCustomization> ().HubcapsButton;
			}
			break;
		}

		// Navigation is a struct, so this assignment gives the button its own copy.
		GetComponent<Button> ().navigation = CustomNav;
	}

	/// <summary>
	/// Starts at item 1 because item 0 is the empty choice. Item i maps to part index i - 1, and
	/// when that part is owned the item's third child is deactivated. Episode and vehicle menus
	/// change nothing here.
	/// </summary>
	void ReleaseLocks ()
	{
		switch (menuType) {
		case Enums.SelectedScrollMenu.CarColor:
			for (int i = 1; i < partitions.Length; i++) {
				if (PlayerProgression.ColorParts.Any (x => x.Index == i - 1 && x.Owned)) {
					partitions [i].GetChild (2).gameObject.SetActive (false);
				}
			}
			break;
		case Enums.SelectedScrollMenu.CarSticker:
			for (int i = 1; i < partitions.Length; i++) {
				if (PlayerProgression.StickerParts.Any (x => x.Index == i - 1 && x.Owned)) {
					partitions [i].GetChild (2).gameObject.SetActive (false);
				}
			}
			break;
		case Enums.SelectedScrollMenu.CarHubcap:
			for (int i = 1; i < partitions.Length; i++) {
				if (PlayerProgression.HubcapParts.Any (x => x.Index == i - 1 && x.Owned)) {
					partitions [i].GetChild (2).gameObject.SetActive (false);
				}
			}
			break;
		}
	}

	void EpisodeButtonController ()
	{
		GameManager.SelectedEpisodeIndex = minPartitionNum - 1;
		// Only while the high score panel is showing: refresh it for the new episode, or close it
		// when the empty item is chosen.
		if (AnimationManager.instance.animMenu.GetCurrentAnimatorStateInfo (0).IsName ("Menus Highscore")) {
			if (GameManager.SelectedEpisodeIndex > -1) {
				FindObjectOfType<HallOfFamePanel> ().Refresh (PlayerProgression.UserId, GameManager.SelectedEpisodeIndex,
					PlayerProgression.Episodes [GameManager.SelectedEpisodeIndex].Level);
			} else {
				AnimationManager.instance.animMenu.SetTrigger ("BackToStart");
				UpdateNavigation (Enums.SelectedScrollMenu.None);
			}
		}
	}

	public void VehicleButtonController ()
	{
		GameManager.SelectedVehicleIndex = minPartitionNum - 1;
		// Mirrors the selection into the instance field as well as the static one.
		GameManager.instance.SecondaryVehicleIndex = minPartitionNum - 1;
		if (AnimationManager.instance.animMenu.GetCurrentAnimatorStateInfo (0).IsName ("Menus Vehicle Info")) {
			if (GameManager.SelectedVehicleIndex > -1) {
				FindObjectOfType<VehicleInfoPanelScript> ().Refresh (GameManager.SelectedVehicleIndex);
				UpdateNavigation (Enums.SelectedScrollMenu.Vehicle);
			} else {
				AnimationManager.instance.animMenu.SetTrigger ("BackToStart");
				UpdateNavigation (Enums.SelectedScrollMenu.None);
			}
		}
	}
	void ColorButtonController ()
	{
		// Stops the named coroutine on CustomizationManager before a new colour is applied.
		CustomizationManager.instance.StopCoroutine ("LoopList");

		// Index -1 (item 0) is accepted without an ownership check. An unowned part leaves the
		// stored colour unchanged and disables the close button.
		if (PlayerProgression.ColorParts.Any (x => x.Index == minPartitionNum - 1 && x.Owned) || minPartitionNum - 1 == -1) {
			GameManager.SelectedColorIndex = minPartitionNum - 1;
			CustomizationManager.instance.HandleColors ();
			ButtonClose.interactable = true;
		} else {
			ButtonClose.interactable = false;
		}
	}
	void StickerButtonController ()
	{
		// Same rule as colours: only owned stickers or the empty choice are stored.
		CustomizationManager.instance.StopCoroutine ("LoopStickerList");

		if (PlayerProgression.StickerParts.Any (x => x.Index == minPartitionNum - 1 && x.Owned) || minPartitionNum - 1 == -1) {
			GameManager.SelectedStickerIndex = minPartitionNum - 1;
			CustomizationManager.instance.HandleStickers ();
			ButtonClose.interactable = true;
		} else {
			ButtonClose.interactable = false;
		}
	}
	void HubcapButtonController ()
	{
		// Same rule for hubcaps.
		CustomizationManager.instance.StopCoroutine ("LoopHubcapList");

		if (PlayerProgression.HubcapParts.Any (x => x.Index == minPartitionNum - 1 && x.Owned) || minPartitionNum - 1 == -1) {
			GameManager.SelectedHubcapIndex = minPartitionNum - 1;
			CustomizationManager.instance.HandleHubcaps ();
			ButtonClose.interactable = true;
		} else {
			ButtonClose.interactable = false;
		}
	}
}
