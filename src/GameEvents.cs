/*
 * Handles the game's UI button callbacks and the transitions between menu, run, pause, results and
 * packet opening. Most methods change shared static state on GameManager, GameInfo,
 * PlayerProgression and SoundManager, and drive animations through AnimationManager and
 * UIManagerGame singletons. Time.timeScale is shared by the pause, resume and slow-motion
 * coroutines, which are started and stopped by name so one can cancel another. Packet opening is a
 * paired sequence: each packet click spawns a content object kept in one of two lists, and the
 * close button destroys and clears them all. Self-destruct needs two clicks: the first arms it and
 * collects the car's parts, and the second resumes play and starts a countdown that ends in
 * DoSelfdestruct.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Bellaria.GameServices;
using Bellaria.Localization;
using Valinta;
using Bellaria.AnalyticsSystem;
using Bellaria.AdsSystem;
 
public class GameEvents : MonoBehaviour
{
	/// <summary>
	/// Lazily filled cache behind the instance property.
	/// </summary>
	private static GameEvents _instance;

	public static GameEvents instance
	{
		get
		{
			// Unity's overloaded equality treats a destroyed object as null, so a destroyed
			// instance triggers a fresh scene search. If no GameEvents exists, the property
			// returns null.
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(GameEvents)) as GameEvents;
			}
			return _instance;
		}
	}

	public delegate void UpdateProgressionEventHandler ();
	/// <summary>
	/// Raised with no arguments by OnTapToContinueButtonClick once run stats are updated.
	/// </summary>
	public static event UpdateProgressionEventHandler OnUpdateProgression;

	public delegate void MusicChangeEventHandler (Enums.UIState uiState);
	/// <summary>
	/// Raised with the Menu state by OnHomeButtonClick.
	/// </summary>
	public static event MusicChangeEventHandler OnMusicChange;

	/// <summary>
	/// When true, StartTheGame records the car's current x position before reloading the scene.
	/// </summary>
	public static bool LevelStartDirectlyFromMenu { get; set; }
	public static bool IsDragging { get; set; }
	public static bool IsScrolling { get; set; }

	public static Vector3 MouseWP;
	public static Vector3 OldMouseWP;

	/// <summary>
	/// Runs last in OnTapToContinueButtonClick. Clearing the counter stops an armed but unused
	/// self-destruct from carrying into the next run. Scores go to the hall of fame only for normal
	/// runs, not events.
	/// </summary>
	private void OnGameOver ()
	{
		SelfDestructButtonClickCounter = 0;
		if (!GameInfo.EventGoingOn) {
			FindObjectOfType<HallOfFamePanel> ().SendAndRefresh (PlayerProgression.UserId, GameInfo.SelectedEpisode.BestScore, GameInfo.SelectedEpisode.Level, (int)GameInfo.SelectedEpisode.Code);
		}
		GameOverPanelScript.instance.CheckThisSessionBoxCount();
	}

	/// <summary>
	/// If either the selected episode or vehicle is unavailable, only the analytics event is sent.
	/// The one-second Invoke delay lets the loading animation play before the scene reloads.
	/// </summary>
	public void PlayButtonClick ()
	{
		CustomAnalyticEvents.SendCustomData ("MenuEvent", "game", "Play");
		if (GameInfo.SelectedEpisode.Available && GameInfo.SelectedVehicle.Available) {		
			CharacterSettings.instance.changeCameraSettings (Enums.UIState.Game);		
			AnimationManager.instance.PlayLoading ();
			Invoke ("StartTheGame", 1);		
		}
	}

	/// <summary>
	/// Copies the slot machine's vehicle, episode and mutator picks into the live selection before
	/// the event flags are set and the same delayed start as PlayButtonClick runs.
	/// </summary>
	public void EventPlayButtonClick ()
	{
		CustomAnalyticEvents.SendCustomData ("MenuEvent", "Event", "Play");
		GameInfo.EventTargetReached = false;
		GameManager.SelectedVehicleIndex = GameManager.SlotMachineVehicle;
		GameManager.SelectedEpisodeIndex = GameManager.SlotMachineEpisode;

		BobEventManager.instance.CurrentMutator = (BobEventManager.MutatorType)SlotMachine.instance.SelectedMutator;

		GameInfo.EventGoingOn = true;
		GameInfo.EventAmount = -1; // the run uses one unused event
		GameInfo.EventRewardAmount = 0;
		CharacterSettings.instance.changeCameraSettings (Enums.UIState.Game);		
		AnimationManager.instance.PlayLoading ();
		Invoke ("StartTheGame", 1);
	}

	/// <summary>
	/// Called only by name through Invoke, so renaming it silently breaks both play buttons. Scene
	/// build index 0 is reloaded for every start.
	/// </summary>
	public void StartTheGame ()
	{
		if (LevelStartDirectlyFromMenu) {
			GameManager.LevelStartingPositionX = GameObject.FindObjectOfType<Car> ().transform.position.x;
		}
		SceneManager.LoadScene (0);
	}

	/// <summary>
	/// The SmoothResume ramp is stopped before timeScale is set to 0, so a ramp still running
	/// cannot raise time again during the pause.
	/// </summary>
	public void OnPauseButtonClick ()
	{
		GameManager.IsPaused = true;
		StopCoroutine ("SmoothResume");
		BobSoundManager.instance.TogglePause (true);
		Time.timeScale = 0;
		GameManager.currentUIState = Enums.UIState.Pause;
		AnimationManager.instance.PlayPause ();
		MenuEvents.instance.IsPause = true;
	}

	/// <summary>
	/// Unlike the pause button, this leaves timeScale as it is and only halts any ramp that is in
	/// progress.
	/// </summary>
	public void OnMenuPause ()
	{
		GameManager.IsPaused = true;
		StopCoroutine ("SmoothResume");
	}

	/// <summary>
	/// timeScale is set to 1 and then the ramp restarts from 0. A coroutine runs up to its first
	/// yield as soon as it starts, so the game resumes slowly rather than at full speed.
	/// </summary>
	public void OnResumeButtonClick ()
	{
		SelfDestructButtonClickCounter = 0;
		GameManager.IsPaused = false;
		Time.timeScale = 1;
		StopCoroutine ("SmoothResume");
		BobSoundManager.instance.TogglePause (false);
		GameManager.currentUIState = Enums.UIState.Game;
		AnimationManager.instance.PlayGame ();
		// Started by string name so the StopCoroutine("SmoothResume") calls elsewhere can cancel
		// it.
		StartCoroutine ("SmoothResume", 0.5f);
		MenuEvents.instance.HidePointer ();
	}

	/// <summary>
	/// Returns from a run or results to the main menu. It ends any running event and resumes time
	/// with the ramp.
	/// </summary>
	public void OnHomeButtonClick ()
	{
		SelfDestructButtonClickCounter = 0;
		GameManager.IsPaused = false;
		BobSoundManager.instance.TogglePause (false);
		OnMusicChange (Enums.UIState.Menu);
		UIManagerGame.instance.UpdateMenuTexts ();

		ResultPanel.instance.StopResultAnimation ();
		GameManager.currentUIState = Enums.UIState.Menu;
		CharacterSettings.instance.changeCameraSettings (Enums.UIState.Menu);

		StartCoroutine ("SmoothResume", 0.5f);
		
		if (GameInfo.EventGoingOn) {
			OnEventEnd ();
		}
		// The payment lure is shown once, when overall game time exceeds 20*60 = 1200. The flag
		// blocks it after that, and in that case the main menu animation and play-button focus are
		// skipped.
		if(!PlayerProgression.PaymentLureDisplayed && PlayerProgression.Statsit.OverallGametime > 20*60){
			PlayerProgression.PaymentLureDisplayed = true;
			AnimationManager.instance.animMenu.SetBool("PaymentLure", true);
		}else{
			AnimationManager.instance.PlayMainMenu ();
			UIManagerGame.instance.playButton.GetComponent<GetFocus>().GetFocusDelay(0.1f);
		}
	}

	/// <summary>
	/// Restarting the ramp here makes repeated calls begin again from 0 instead of stacking two
	/// ramps.
	/// </summary>
	public void ExternalPauseResume ()
	{
		GameManager.IsPaused = false;
		StopCoroutine ("SmoothResume");
		StartCoroutine ("SmoothResume", 0.5f);
	}

	/// <summary>
	/// Raises timeScale from 0 by slowmoFactor per real second until it passes 1, then clamps it to
	/// 1. With 0.5, about 2 unscaled seconds pass before full speed. Unscaled time is used because
	/// scaled time stays near 0 while timeScale is 0.
	/// </summary>
	private IEnumerator SmoothResume (float slowmoFactor)
	{
		bool isSlow = false;
		float scale = 0;
		while (!isSlow) {
			scale += Time.unscaledDeltaTime * slowmoFactor;
			Time.timeScale = scale;
			if (scale > 1) {
				isSlow = true;
				Time.timeScale = 1;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Begins the death slow motion at factor 0.2.
	/// </summary>
	public void SlowmoDie ()
	{
		StartCoroutine ("Slowmo", 0.2f);
	}
	
	/// <summary>
	/// Lowers timeScale from 1 by slowmoFactor per real second and stops at 0.5. With 0.2 that
	/// takes about 2.5 real seconds. The scale &gt; 0 check keeps a large frame delta from setting
	/// a negative timeScale before the clamp.
	/// </summary>
	private IEnumerator Slowmo (float slowmoFactor)
	{
		bool isSlow = false;
		float scale = 1;
		while (!isSlow) {
			scale -= Time.unscaledDeltaTime * slowmoFactor;
			if (scale > 0)
				Time.timeScale = scale;
			if (scale < 0.5f) {
				isSlow = true;
				Time.timeScale = 0.5f;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Restores normal time and makes the car's body kinematic so physics stops moving it while the
	/// scene is left.
	/// </summary>
	public void OnExitButtonClick ()
	{
		Time.timeScale = 1;
		GameManager.IsPaused = false;
		FindObjectOfType<Car> ().GetComponent<Rigidbody2D> ().isKinematic = true;
	}

	/// <summary>
	/// Counts the failure, resets the sorting order of each Hilight's text renderer to 0, and
	/// freezes the car the same way as exit.
	/// </summary>
	public void OnRestartButtonClick ()
	{
		GameManager.FailCounter++;
		var hilights = FindObjectsOfType<Hilight> ();
		foreach (Hilight item in hilights) {
			item.GetComponentInChildren<TextMesh> ().GetComponent<Renderer> ().sortingOrder = 0;
		}
		FindObjectOfType<Car> ().GetComponent<Rigidbody2D> ().isKinematic = true;
	}

	/// <summary>
	/// Moves from the finished run to the event or normal results, then finishes with OnGameOver.
	/// </summary>
	public void OnTapToContinueButtonClick ()
	{
		MenuEvents.instance.HidePointer ();
		// Example: 123.4 meters with multiplier 1.5 rounds to 185, and 3 flips add 30, giving 215.
		// This must be set before UpdateStats and the progression event read it.
		CarInfo.metersTravelledForEpisodeWithBonuses = Mathf.Round (CarInfo.metersTravelled * BoosterHandler.levelTripMultiplier) + StatsCounter.flipCount * 10;
		StatsCounter.instance.UpdateStats ();
		OnUpdateProgression ();
		GameManager.currentUIState = Enums.UIState.Menu;
		if (GameInfo.EventGoingOn) {
			AnimationManager.instance.PlayEventResult();
			EventResultPanel.instance.ShowResults ();
		} else {
			AnimationManager.instance.PlayResults ();
			ResultPanel.instance.ShowResults ();
			MenuEvents.instance.UpdateValintaPlayButtonNavigation ();
			if(GameManager.FacebookEnabled) FindObjectOfType<HallOfFamePanel>().UpdateNavigation(2);
		}

		OnGameOver ();
		
	}

	/// <summary>
	/// The static ad type is set before the rewarded ad is requested, so the ad system sees which
	/// reward this request is for.
	/// </summary>
	public void DoupleTheBoxes(){

		AdsSystem.currentType = AdsSystem.AdType.DoubleBoxes;
		FindObjectOfType<AdsSystem> ().ShowRewardedAd ();

	}

	/// <summary>
	/// Same pattern as DoupleTheBoxes, with the ResetTimer ad type.
	/// </summary>
	public void ResetTimer(){
		
		AdsSystem.currentType = AdsSystem.AdType.ResetTimer;
		FindObjectOfType<AdsSystem> ().ShowRewardedAd ();
		
	}
	
	/// <summary>
	/// The reward button is hidden before the ad starts, so it cannot be pressed again while the ad
	/// is running.
	/// </summary>
	public void OnBoxRewardButtonClick ()
	{
		UIManagerGame.instance.BoxRewardButton.gameObject.SetActive(false);
		AdsSystem.adsSystem.ShowBoxRewardAd();
	}
	
	/// <summary>
	/// Packets open only when the current local time is past PacketAvailableDate and at least 5
	/// packets are held. Otherwise the settings panel opens on the Store tab. LastPacketSession is
	/// not updated while the comeback chest reset timer is on.
	/// </summary>
	public void OnPacketsButtonClick ()
	{
		if (DateTime.Now > GameManager.PacketAvailableDate && (PlayerProgression.PacketCount >= 5)) {
			CustomAnalyticEvents.SendCustomData ("MenuEvent", "packets", "Open");
			if(!TimeManager.instance.ComebackChestResetTimer)PlayerProgression.LastPacketSession = DateTime.Now;
			AnimationManager.instance.PlayPackets (true);
			UIManagerGame.instance.packetButton.SetActive (true);
		} else {
			CustomAnalyticEvents.SendCustomData ("MenuEvent", "packets", "GoToStore");
			UIManagerGame.instance.settingsPanel.SetActive (true);
			UIManagerGame.instance.SelectTab ("Store");
		}
	}

	/// <summary>
	/// Opens the customization reward view using the event-result animation instead of the packets
	/// animation.
	/// </summary>
	public void OnCustomizationPacketsButtonClick ()
	{
		CustomAnalyticEvents.SendCustomData ("MenuEvent", "packets", "Open");
		AnimationManager.instance.PlayEventResult ();
		UIManagerGame.instance.packetButton.SetActive (true);
		UIManagerGame.instance.packetButton.GetComponent<PacketButton> ().CustomizationRewardOpen ();

	}

	/// <summary>
	/// The reward-open mode is set on the PacketButton before the button object is activated.
	/// </summary>
	public void OnPacketsButtonRewardClick ()
	{
		CustomAnalyticEvents.SendCustomData ("MenuEvent", "packets_reward", "Open");
		AnimationManager.instance.PlayPackets (true);
		UIManagerGame.instance.packetButton.GetComponent<PacketButton> ().SetRewardOpen ();
		UIManagerGame.instance.packetButton.SetActive (true);
	}

	/// <summary>
	/// Closes a packet session. Each spawned content destroys itself, both lists are emptied for
	/// the next session, player data is saved, and the menu is restored. A running event is ended
	/// last.
	/// </summary>
	public void OnPacketsCloseButtonClick ()
	{
		UIManagerGame.instance.PacketsButtonAndBuy10PackButtonEnabler ();
		for (int i =0; i<tempPacketContents.Count; i++)tempPacketContents [i].GetComponent<PacketContent> ().selfDestruction ();
		for (int i =0; i<tempCustomizationPacketContents.Count; i++)tempCustomizationPacketContents [i].GetComponent<PacketContent> ().selfDestruction ();
		tempPacketContents.Clear ();
		tempCustomizationPacketContents.Clear ();
		BellariaUtils.SaveBOBPlayerData (null);

		if (!PlayerProgression.Statsit.OpenedPacketsAchCompleted && PlayerProgression.Statsit.OpenedPackets <= 100) {
			if (!PlayerProgression.Statsit.OpenedPacketsAchCompleted)
				BellariaGameService.Instance.OpenAchievement (AchieventType.Open100Boxes, 5);
		} else {
			PlayerProgression.Statsit.OpenedPacketsAchCompleted = true;
		}

		AnimationManager.instance.PlayPackets (false);
		UIManagerGame.instance.packetsAnim.SetBool ("Open", false);
		UIManagerGame.instance.UpdateMenuTexts ();
		UIManagerGame.instance.packetButton.SetActive (false);

		if (GameInfo.EventGoingOn) {
			OnEventEnd ();
		}
	}

	/// <summary>
	/// Contents spawned during the current opening session. They are emptied only by
	/// OnPacketsCloseButtonClick.
	/// </summary>
	List<RectTransform> tempPacketContents = new List<RectTransform> ();
	List<RectTransform> tempCustomizationPacketContents = new List<RectTransform> ();

	/// <summary>
	/// The caller passes the previous result back as prevPacket for the weighted draw. Earlier
	/// contents get their Exit animation, and a new content is parented to packetsSpot with
	/// worldPositionStays false so it takes local layout. A null draw still spawns an empty
	/// content, updates progression and counts as an opened packet.
	/// </summary>
	public Packet OnPacketButtonClick (Packet prevPacket)
	{
		foreach (RectTransform item in tempPacketContents) {
			item.GetComponent<PacketContent> ().anim.SetBool ("Exit", true);
		}
		PacketManager packetManager = new PacketManager ();
		Packet tempPacket = packetManager.WeightedRandomizePacket (prevPacket);
		RectTransform tempContent = Instantiate (UIManagerGame.instance.packetContentPrefab, new Vector2 (0, 0), Quaternion.identity);
		tempContent.transform.SetParent (UIManagerGame.instance.packetsSpot, false);
		tempPacketContents.Add (tempContent);
		if (tempPacket != null) {
			switch (tempPacket.PacketType) {
			case Enums.PacketType.Character:
				CustomAnalyticEvents.SendCustomData ("MenuEvent", "packets", "Character");
				CharacterPacket characterPacket = tempPacket as CharacterPacket;
				tempContent.GetComponent<PacketContent> ().setCharacterPacketContent (characterPacket);
				GameProgressPanel.instance.UpdateCharacterProgress ();
				break;
			case Enums.PacketType.Car:
				CustomAnalyticEvents.SendCustomData ("MenuEvent", "packets", "Car");
				CarPacket carPacket = tempPacket as CarPacket;
				tempContent.GetComponent<PacketContent> ().setVehiclePacketContent (carPacket);
				GameProgressPanel.instance.UpdateVehiclesProgress ();
				break;
			case Enums.PacketType.Episode:
				CustomAnalyticEvents.SendCustomData ("MenuEvent", "packets", "Episode");
				EpisodePacket episodePacket = tempPacket as EpisodePacket;
				tempContent.GetComponent<PacketContent> ().setEpisodePacketContent (episodePacket);
				GameProgressPanel.instance.UpdateEpisodesProgress ();
				break;		
			}
		}
		packetManager.UpdateProgression (tempPacket);
		PlayerProgression.Statsit.OpenedPackets++;
		return tempPacket;
	}

	/// <summary>
	/// Mirrors OnPacketButtonClick for colors, stickers and hubcaps, with its own list.
	/// Customization progress is refreshed only when a packet was drawn.
	/// </summary>
	public CustomizationPacket OnCustomizationPacketButtonClick (CustomizationPacket prevPacket)
	{
		foreach (RectTransform item in tempCustomizationPacketContents) {
			item.GetComponent<PacketContent> ().anim.SetBool ("Exit", true);
		}
		CustomizationPacketManager customizationPacketManager = new CustomizationPacketManager ();
		CustomizationPacket tempPacket = customizationPacketManager.WeightedRandomizePacket (prevPacket);
		RectTransform tempContent = Instantiate (UIManagerGame.instance.packetContentPrefab, new Vector2 (0, 0), Quaternion.identity);
		tempContent.transform.SetParent (UIManagerGame.instance.packetsSpot, false);
		tempCustomizationPacketContents.Add (tempContent);
		if (tempPacket != null) {
			switch (tempPacket.CustomizationPacketType) {
			case Enums.CustomizationPacketType.Color:
				CustomAnalyticEvents.SendCustomData ("MenuEvent", "packets", "color");
				ColorPacket colorPacket = tempPacket as ColorPacket;
				tempContent.GetComponent<PacketContent> ().SetColorPacketContent (colorPacket);
				break;
			case Enums.CustomizationPacketType.Sticker:
				CustomAnalyticEvents.SendCustomData ("MenuEvent", "packets", "sticker");
				StickerPacket stickerPacket = tempPacket as StickerPacket;
				tempContent.GetComponent<PacketContent> ().SetStickerPacketContent (stickerPacket);
				break;
			case Enums.CustomizationPacketType.Hubcap:
				CustomAnalyticEvents.SendCustomData ("MenuEvent", "packets", "hubcap");
				HubcapPacket hubcapPacket = tempPacket as HubcapPacket;
				tempContent.GetComponent<PacketContent> ().SetHubcapPacketContent (hubcapPacket);
				break;
			}
			GameProgressPanel.instance.UpdateCustomizationProgress ();
		}
		customizationPacketManager.UpdateProgression (tempPacket);
		PlayerProgression.Statsit.OpenedPackets++;
		return tempPacket;
	}


	/// <summary>
	/// Opens the store over the game and pauses through OnMenuPause, which leaves timeScale
	/// unchanged.
	/// </summary>
	public void OnMenuButtonClick ()
	{
		UIManagerGame.instance.settingsPanel.SetActive (true);
		UIManagerGame.instance.SelectTab ("Store");
		OnMenuPause ();
	}

	public void OnSpecialEventClick ()
	{
		AnimationManager.instance.PlaySpecialEventGenerator ();
	}

	public void OnExitGameButtonClick ()
	{
		Application.Quit ();
	}

	/// <summary>
	/// 0 means idle and 1 means armed. Higher values trigger the countdown, then
	/// OnResumeButtonClick inside that branch sets it back to 0.
	/// </summary>
	public int SelfDestructButtonClickCounter;
	/// <summary>
	/// Filled when self-destruct is armed and read by DoSelfdestruct.
	/// </summary>
	public List<CarPartsBreaker> CarPartsBreakers = new List<CarPartsBreaker> ();
	public GameObject SelfDestructButton;

	/// <summary>
	/// The first click arms self-destruct: it collects the player car's parts and shows the button
	/// animation if the button is visible. The second click resumes play, starts a countdown with
	/// one-second steps and hides the button.
	/// </summary>
	public void OnSelfdestructButtonClick ()
	{
		SelfDestructButtonClickCounter++;
		GameObject car = GameObject.FindGameObjectWithTag ("Player");
		if (SelfDestructButtonClickCounter == 1) {
			CarPartsBreaker[] carParts = car.GetComponentsInChildren<CarPartsBreaker> ();
			// Each arming gathers the current car's parts afresh, so DoSelfdestruct damages each once.
			CarPartsBreakers.Clear ();
			foreach (CarPartsBreaker item in carParts) {
				CarPartsBreakers.Add (item);
			}
			if (SelfDestructButton.activeInHierarchy) {
				AnimationManager.instance.PlaySelfdestructionButton (true);
			}
		} else if (SelfDestructButtonClickCounter > 1) {
			OnResumeButtonClick ();
			StartCoroutine ("CountDownTimer", 1f);
			SelfDestructButton.SetActive (false);
			MenuEvents.instance.HidePointer ();
		}

	}

	/// <summary>
	/// seconds drops before it is shown, so the steps read 5, 4, 3, 2, 1, 0: six waits of time
	/// each. WaitForSeconds uses scaled time, so the resume ramp stretches the first steps.
	/// </summary>
	public IEnumerator CountDownTimer (float time)
	{
		int seconds = 6;
		while (seconds > 0) {
			seconds--;
			UIManagerGame.instance.SelfdestructionTimerText.text = "" + seconds;
			AnimationManager.instance.PlaySelfdestructionText ();
			yield return new WaitForSeconds (time);
		}
		UIManagerGame.instance.SelfdestructionTimerText.text = string.Empty;
		DoSelfdestruct ();

	}

	/// <summary>
	/// parms[0] must be a bool (kill the driver afterwards) and parms[1] a float delay. The
	/// unboxing casts throw if other types are passed. There are four booms, each followed by the
	/// delay.
	/// </summary>
	public IEnumerator Boomer (object[] parms)
	{
		int boomCnt = 0;
		object dudeDie = parms [0];
		while (boomCnt < 4) {
			boomCnt++;			
			Car.instance.CarParticleManager.PlayBoom ();
			BobSoundManager.instance.PlayExplode();
			yield return new WaitForSeconds ((float)parms [1]);
		}
		if ((bool)dudeDie) {
			CarHealth.instance.DoDie ();
		}
	}

	/// <summary>
	/// One explosion sounds at once, then Boomer adds four booms 0.4 scaled seconds apart before
	/// the driver dies. Each collected part takes 50 damage at its own position.
	/// </summary>
	public void DoSelfdestruct ()
	{		
		SelfDestructButtonClickCounter = 0;
		BobSoundManager.instance.PlayExplode();
		object[] _parms = new object[]{true, 0.4f};
		StartCoroutine (Boomer(_parms)); 	
		for (int i = 0; i < CarPartsBreakers.Count(); i++) {
			CarPartsBreakers [i].DamageDealer (50, CarPartsBreakers [i].gameObject.transform.position);
		}	
		Car.instance.CarParticleManager.PlayOilSmoke (true);
		Car.instance.CarParticleManager.PlayOilFire (true);
	}

	#region event

	/// <summary>
	/// seconds runs 4, 3, 2, 1, 0. Step 4 matches no case and stays blank, then Ready, Steady, Go
	/// and blank follow. The text is cleared after each wait, so each word shows for one interval.
	/// </summary>
	public IEnumerator EventCountDownTimer (float time)
	{
		int seconds = 5;
		while (seconds > 0) {
			seconds--;
			UIManagerGame.instance.EventStartTimer.text = string.Empty;
			switch (seconds) {
			case 3:
				UIManagerGame.instance.EventStartTimer.text = BellariaLanguageManager.GetText ("Event.Ready");
				break;
			case 2:
				UIManagerGame.instance.EventStartTimer.text = BellariaLanguageManager.GetText ("Event.Steady");
				break;
			case 1:
				UIManagerGame.instance.EventStartTimer.text = BellariaLanguageManager.GetText ("Event.Go");
				break;
			case 0:
				UIManagerGame.instance.EventStartTimer.text = string.Empty;
				break;
			}
			AnimationManager.instance.PlayEventStartTimer ();
			yield return new WaitForSeconds (time);
			UIManagerGame.instance.EventStartTimer.text = string.Empty;
		}
	}

	#endregion

	/// <summary>
	/// Freezes time and sound only, without changing the UI state or playing the pause animation.
	/// </summary>
	public void OnAndroidBackButtonClick ()
	{
		GameManager.IsPaused = true;
		StopCoroutine ("SmoothResume");
		Time.timeScale = 0;
		BobSoundManager.instance.TogglePause (true);
	}

	/// <summary>
	/// Returns to the menu state and ramps time back up, since the back button set timeScale to 0.
	/// </summary>
	public void OnAndroidContinueClick ()
	{
		GameManager.currentUIState = Enums.UIState.Menu;
		GameManager.IsPaused = false;
		StartCoroutine ("SmoothResume", 0.5f);
		BobSoundManager.instance.TogglePause (false);
		AnimationManager.instance.PlayCharacterCrying (false);
		MenuEvents.instance.FocusOnPlayButton ();
	}

	public void OnPlayerButtonClick ()
	{
		UIManagerGame.instance.settingsPanel.SetActive (true);
		UIManagerGame.instance.SelectTab ("Character");
	}
	
	/// <summary>
	/// The switch's "Switch On" image mirrors the new setting.
	/// </summary>
	public void OnSFXButtonClick ()
	{
		SoundManager.SFXEnabled = !SoundManager.SFXEnabled;
		UIManagerGame.instance.SFXSwitch.FindChild ("Switch On").GetComponent<Image> ().enabled = SoundManager.SFXEnabled;
	}

	/// <summary>
	/// Music and the Valinta player are kept exclusive. If Valinta is on, this turns it off, turns
	/// music on and stops the player. Otherwise it just toggles music.
	/// </summary>
	public void OnMusicButtonClick ()
	{
		if (SoundManager.ValintaEnabled) {
			SoundManager.ValintaEnabled = false;
			SoundManager.MusicEnabled = true;
			UIManagerGame.instance.ValintaSwitch.FindChild ("Switch On").GetComponent<Image> ().enabled = SoundManager.ValintaEnabled;
			UIManagerGame.instance.ValintaPlayerSettings.SetActive (false);
			VPlayerController.Instance.Stop ();
		} else {
			SoundManager.MusicEnabled = !SoundManager.MusicEnabled;
		}
		UIManagerGame.instance.MusicSwitch.FindChild ("Switch On").GetComponent<Image> ().enabled = SoundManager.MusicEnabled;
	}

	/// <summary>
	/// If music is on, it is turned off and Valinta on. Otherwise Valinta toggles, and a start
	/// event is logged only when it turns on.
	/// </summary>
	public void OnValintaButtonClick ()
	{
		if (SoundManager.MusicEnabled) {
			CustomAnalyticEvents.SendCustomData ("MenuEvent", "valinta_player", "start");
			SoundManager.MusicEnabled = false;
			SoundManager.ValintaEnabled = true;
			UIManagerGame.instance.MusicSwitch.FindChild ("Switch On").GetComponent<Image> ().enabled = SoundManager.MusicEnabled;
		} else {
			if (!SoundManager.ValintaEnabled) CustomAnalyticEvents.SendCustomData ("MenuEvent", "valinta_player", "start");
			SoundManager.ValintaEnabled = !SoundManager.ValintaEnabled;
		}
		// Whenever Valinta ends up off, the player is stopped and a stop event is logged.
		if (!SoundManager.ValintaEnabled) {
			CustomAnalyticEvents.SendCustomData ("MenuEvent", "valinta_player", "stop");
			VPlayerController.Instance.Stop ();
		}
		UIManagerGame.instance.ValintaSwitch.FindChild ("Switch On").GetComponent<Image> ().enabled = SoundManager.ValintaEnabled;
		UIManagerGame.instance.ValintaPlayerSettings.SetActive (SoundManager.ValintaEnabled);
	}

	/// <summary>
	/// Flips the randomizer and updates its switch image.
	/// </summary>
	public void OnRandomizerSwitchClick ()
	{
		CustomAnalyticEvents.SendCustomData ("MenuEvent", "menu", "RandomizerSwitch");
		CharacterSettings.IsRandomizerOn = !CharacterSettings.IsRandomizerOn;
		UIManagerGame.instance.RandomizerSwitch.FindChild ("Switch On").GetComponent<Image> ().enabled = CharacterSettings.IsRandomizerOn;
	}

	#region PlayGameServices

	/// <summary>
	/// The parameterless overload always asks the panel to show the enabled status.
	/// </summary>
	public void OnPlayGameServicesSwitchClick ()
	{
		UIManagerGame.instance.GooglePlayGameServicesPanel.GetComponent<PlayGamePanel> ().UpdateStatus (true);
	}

	public void OnPlayGameServicesSwitchClick (bool on)
	{
		UIManagerGame.instance.GooglePlayGameServicesPanel.GetComponent<PlayGamePanel> ().UpdateStatus (on);
	}

	#endregion

	/// <summary>
	/// Any manual change turns the randomizer off first. Unknown part names fall back to Body, and
	/// -1 steps backward.
	/// </summary>
	public void OnCharacterPrevButtonClick (string part)
	{
		if (CharacterSettings.IsRandomizerOn) {
			CharacterSettings.IsRandomizerOn = false;
			UIManagerGame.instance.RandomizerSwitch.FindChild ("Switch On").GetComponent<Image> ().enabled = CharacterSettings.IsRandomizerOn;
		}
		switch (part) {
		case "Body":
			CharacterSettings.instance.ChangeBody (-1);		
			break;
		case "Face":
			CharacterSettings.instance.ChangeFace (-1);
			break;
		case "Hair":
			CharacterSettings.instance.ChangeHair (-1);
			break;
		case "Clothes":
			CharacterSettings.instance.ChangeClothes (-1);
			break;
		case "Hat":
			CharacterSettings.instance.ChangeHat (-1);
			break;	
		default:
			CharacterSettings.instance.ChangeBody (-1);
			break;
		}
	}

	/// <summary>
	/// Same as the previous-button handler but steps forward by 1.
	/// </summary>
	public void OnCharacterNextButtonClick (string part)
	{
		if (CharacterSettings.IsRandomizerOn) {
			CharacterSettings.IsRandomizerOn = false;
			UIManagerGame.instance.RandomizerSwitch.FindChild ("Switch On").GetComponent<Image> ().enabled = CharacterSettings.IsRandomizerOn;
		}
		switch (part) {
		case "Body":
			CharacterSettings.instance.ChangeBody (1);
			break;
		case "Face":
			CharacterSettings.instance.ChangeFace (1);
			break;
		case "Hair":
			CharacterSettings.instance.ChangeHair (1);		
			break;
		case "Clothes":
			CharacterSettings.instance.ChangeClothes (1);
			break;
		case "Hat":
			CharacterSettings.instance.ChangeHat (1);
			break;
		default:
			CharacterSettings.instance.ChangeBody (1);
			break;
		}
	}

	/// <summary>
	/// Wrapping sets the page to the first or last one whatever the step size. With 4 pages, page 3
	/// plus 1 gives 0 and page 0 minus 1 gives 3. The label is 1-based, as in "1/4".
	/// </summary>
	public void OnHelpChangePageButtonClick (int direction)
	{
		for (int i = 0; i < UIManagerGame.instance.helpPages.Length; i++) {
			UIManagerGame.instance.helpPages [i].gameObject.SetActive (false);
		}
		if (UIManagerGame.CurrentHelpPage + direction >= UIManagerGame.instance.helpPages.Length) {
			UIManagerGame.CurrentHelpPage = 0;
		} else if (UIManagerGame.CurrentHelpPage + direction < 0) {
			UIManagerGame.CurrentHelpPage = UIManagerGame.instance.helpPages.Length - 1;
		} else {
			UIManagerGame.CurrentHelpPage += direction;
		}
		UIManagerGame.instance.helpPages [UIManagerGame.CurrentHelpPage].gameObject.SetActive (true);
		UIManagerGame.instance.helpPageNumberText.text = (UIManagerGame.CurrentHelpPage + 1) + "/" + UIManagerGame.instance.helpPages.Length;
	}

	/// <summary>
	/// Adds to the car's existing landing boost instead of replacing it.
	/// </summary>
	public void UseStaticBoost (float time)
	{
		Car.instance.LandingBoost += time;
	}

	/// <summary>
	/// Setting LastPacketSession to DateTime.MinValue puts it earlier than any real session time,
	/// then everything is unlocked.
	/// </summary>
	public void OnCheatButtonClick ()
	{
		PlayerProgression.LastPacketSession = DateTime.MinValue;
		PlayerProgression.UnlockAll ();
	}

	/// <summary>
	/// Clears every event flag and counter and sets the mutator to Empty. The episode and vehicle
	/// panels, found by tag, are then rebuilt, since the event had replaced the selection.
	/// </summary>
	public void OnEventEnd ()
	{
		GameInfo.EventGoingOn = false;
		BobEventManager.instance.CurrentMutator = BobEventManager.MutatorType.Empty;
		GameInfo.TargetOvertakeAmount = 0;
		GameInfo.EventTargetReached = false;
		GameInfo.OvertakenAmount = 0;
		GameObject.FindGameObjectWithTag ("EpisodePanel").GetComponent<SwipeScrollSnapMenu>().SetStuffEpisodes ();
        GameObject.FindGameObjectWithTag("VehiclePanel").GetComponent<SwipeScrollSnapMenu>().SetStuffVehicles();
	}
}
