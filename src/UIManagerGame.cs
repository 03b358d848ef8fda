/*
 * Drives the menu and the in-game HUD. It wires episode and vehicle buttons to their info panels
 * and, while in the menu, refreshes the gift-pack and special-event clocks every frame. It also
 * switches settings tabs, colors the health readout and lays out active booster icons in a row.
 * UpdateMenuTexts caches the localized texts in the STRING_ fields, and Update and
 * PacketsButtonAndBuy10PackButtonEnabler read them, so UpdateMenuTexts must run first, as Start
 * does. Most state lives in static GameManager, GameInfo and PlayerProgression values that other
 * code also changes.
 */
using Bellaria;
using Bellaria.AdsSystem;
using Bellaria.IAP;
using Bellaria.Localization;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class UIManagerGame : MonoBehaviour
{
    //   EDITOR VISIBLE

    //      PROGRESS
    [Header("PROGRESS")]
    // Progression
    public int howMany;
    public int CustomizationItems;
    public bool isPacketDateTimerCheckerInvoked;
    public bool VehicleInfoPanelActive;
    public bool ColorPanelActive;
    public bool StickerPanelActive;
    public bool HubcapPanelActive;
    public bool SpecialPanelActive;

    public Camera mainCamera;
    public GameObject vehiclesPanel;
    public GameObject episodesPanel;
    public GameObject resultPanel;
    public GameObject VHSNoise;
    public GameObject IANotification;
    public GameObject IAMask;
    public Button playButton;

    // Settings panel
    [Header("SETTINGS PANEL")]
    public GameObject settingsPanel;
    public GameObject BellariaKeyboard;
    public RectTransform LanguageButton;
    public GameObject LanguagePanel;
    public RectTransform SFXSwitch;
    public RectTransform MusicSwitch;
    public RectTransform ValintaSwitch;
    public RectTransform NotificationSwitch;
    public GameObject ValintaPlayerSettings;
    public RectTransform RandomizerSwitch;
    public GameObject StoreButton;
    public GameObject GooglePlayGameServicesPanel;
    public GameObject GameCenterPanel;
    /// <summary>
    /// Indexed by SelectTab as 0 Store, 1 Character, 2 Settings, 3 Stats, 4 Help, 5 Credits, 6
    /// Sounds, so it needs at least seven entries.
    /// </summary>
    public GameObject[] tabs;
    public Text helpPageNumberText;
    public RectTransform[] helpPages;
    public Button Buy10PackButton;
    public GameObject Dashboard;
    public Button DashboardButton;
    public Button CharacterPartsButton;

    /// <summary>
    /// Active booster icons in display order; organizeBoosters places each one by its index in this
    /// list.
    /// </summary>
    List<Boosteri> boosters = new List<Boosteri>();

    //      GAME HUD
    [Header("GAME HUD")]
    public Text healthText;
    public Text hitForceText;
    public Text PlayerLevelText;

    //      EXITPANEL
    [Header("EXITPANEL")]
    public GameObject ExitPanel;
    public Button noButton;
    public Button yesButton;

    //      PACKETS
    [Header("PACKETS")]
    public Button packetsButton;
    public GameObject resetTimerButton;
    public Animator packetsAnim;
    public Text clockText;
    public Text totalPacks;
    public GameObject packetButton;
    public RectTransform packetContentPrefab;
    public RectTransform packetsSpot;

    //      BOOSTERS
    [Header("BOOSTERS")]
    public RectTransform boostersPanel;
    public RectTransform boosterPrefab;

    //   PURCHASERSTUFF
    [Header("PURCHASERSTUFF")]
    public Purchaser purchaser;
    public Slider SupportUsSlider;

    //      MISC
    [Header("MISC")]
    public Sprite[] Flags;
    public GameObject CurrentSupportSprite;
    public Sprite[] SupportCoffees;
    public Text SelfdestructionTimerText;
    public Button BoxRewardButton;
    /// <summary>
    /// Entry 0 is shown for the interstitial offer and entry 1 for the rewarded-video offer.
    /// </summary>
    public List<Sprite> BoxRewardButtonGraphics = new List<Sprite>();

    public RectTransform Pointer;
    public GameObject LastPressed;

    //      MINI PLAYER
    public GameObject ValintaMiniPlayer;

    //      EVENTS
    [Header("EVENTS")]
    public Button SpecialEventButton;
    public Text EventClockText;
    public Text EventStartTimer;

    // ******************************* CLASSES *******************************

    // Helper class to have the boosters in a list.
    public class Boosteri : IEquatable<Boosteri>
    {
        public Enums.BoosterItems BoosterName { get; set; }
        public RectTransform BoosterRectTransform { get; set; }
        public int BoosterEnumNmbr { get; set; }

        public override string ToString()
        {
            return "ID: " + BoosterRectTransform + "   Name: " + BoosterName;
        }
        /// <summary>
        /// Equality and hashing use only BoosterEnumNmbr, so List.Contains in disappearBooster can
        /// match an entry with a probe that sets nothing else.
        /// </summary>
        public override int GetHashCode()
        {
            return BoosterEnumNmbr;
        }
        public bool Equals(Boosteri other)
        {
            // A null argument is never equal.
            if (ReferenceEquals(other, null)) return false;
            return BoosterEnumNmbr.Equals(other.BoosterEnumNmbr);
        }
    }

    // ******************************* LOCALIZATION CONSTS *******************************
    private string STRING_GIFTSOPEN;
    private string STRING_GIFTSNEEDMORE;
    private string STRING_GIFTSNEXTIN;
    private string STRING_ALLUNLOCKED;
    private string STRING_OPEN;
    // ************************************************************************************

    public static UIManagerGame instance
    {
        // Found with FindObjectOfType on first use and then cached. If no UIManagerGame exists,
        // the lookup is repeated on each access and returns null.
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<UIManagerGame>();
            }
            return _instance;
        }
    }
    public static int playerLevel { get; set; }
    public static bool SettingsVisible;
    private static UIManagerGame _instance = null;
    public static int CurrentHelpPage { get; set; }

    //////////////////////

    // Use this for initialization

    void Awake()
    {
        // Only buttons already under the two panels when Awake runs are subscribed to
        // PressSelectButton.
        EpisodeButton[] episodeButtons = episodesPanel.GetComponentsInChildren<EpisodeButton>();
        for (int i = 0; i < episodeButtons.Length; i++)
        {
            episodeButtons[i].OnSelectButtonClick += PressSelectButton;
        }

        VehicleButton[] VehicleButtons = vehiclesPanel.GetComponentsInChildren<VehicleButton>();
        for (int i = 0; i < VehicleButtons.Length; i++)
        {
            VehicleButtons[i].OnSelectButtonClick += PressSelectButton;
        }

        // Replaces whatever camera and purchaser were set in the inspector with scene lookups.
        mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        purchaser = FindObjectOfType<Purchaser>();
    }

    void Start()
    {
        // UpdateMenuTexts must run first: it loads the localized strings and howMany, which
        // PacketsButtonAndBuy10PackButtonEnabler and CheckBoxRewardButtonVisibility read next.
        UpdateMenuTexts();
        CheckStoreButtons();
        PacketsButtonAndBuy10PackButtonEnabler();
        purchaser.GetFormattedPricesForCars();
        purchaser.GetFormattedPricesForEpisodes();
        CheckBoxRewardButtonVisibility();
        ValintaMiniPlayer.SetActive(SoundManager.ValintaEnabled);

        // Runs once a second, starting after 0.1 s.
        InvokeRepeating("CheckEventSlots", 0.1f, 1f);
    }

    // Update is called once per frame
    void Update()
    {
        if (GameManager.currentUIState == Enums.UIState.Menu)
        {
            // Once the pack date has passed and something is still left to unlock, five or more
            // packs open the sack and fewer show the need-more text. Before the date a countdown
            // is shown, and with nothing left the all-unlocked text appears.
            if (DateTime.Now > GameManager.PacketAvailableDate && BellariaUtils.IsThereAnyThingLeftToUnlock())
            {
                if (PlayerProgression.PacketCount >= 5)
                {
                    clockText.text = STRING_GIFTSOPEN;
                    packetsAnim.SetBool("Open", true);
                    resetTimerButton.SetActive(false);
                }
                else
                {
                    clockText.text = STRING_GIFTSNEEDMORE;
                    resetTimerButton.SetActive(false);
                }
            }
            else if (DateTime.Now < GameManager.PacketAvailableDate && BellariaUtils.IsThereAnyThingLeftToUnlock())
            {
                // Minutes and seconds are shown, the hours counted in the minutes, e.g. 1 h 5 min
                // 3 s shows as "65:03".
                TimeSpan Timer = GameManager.PacketAvailableDate - DateTime.Now;
                clockText.text = STRING_GIFTSNEXTIN + string.Format("{0:D1}:{1:D2}", (int)Timer.TotalMinutes, Timer.Seconds);
            }
            else
            {
                clockText.text = STRING_ALLUNLOCKED;
            }
        }

        if (GameManager.currentUIState == Enums.UIState.Menu)
        {
            // The event button is usable once the wait is over or while an event is still held;
            // otherwise it shows the remaining time.
            if (DateTime.Now > GameManager.NextEventAvailable || GameInfo.EventAmount > 0)
            {
                SpecialEventButton.interactable = true;
                EventClockText.text = STRING_OPEN;
            }
            else
            {
                SpecialEventButton.interactable = false;
                TimeSpan Timer = GameManager.NextEventAvailable - DateTime.Now;
                // Only the Hours component is used, so whole days are not shown: 1 day 2 h 3 min 4
                // s reads 2:03:04.
                EventClockText.text = string.Format("{0:D1}:{1:D2}:{2:D2}", Timer.Hours, Timer.Minutes, Timer.Seconds);
            }
        }
    }

    public void PressSelectButton(bool isLocked, SelectButton sender)
    {
        // Episode buttons play the high-score animation and refresh the hall of fame with the
        // player's id, the episode code and the level. Vehicle buttons mark the vehicle info panel
        // active and refresh it with the vehicle code.
        if (sender is EpisodeButton)
        {
            EpisodeButton tempEpisodeButton = sender as EpisodeButton;

            AnimationManager.instance.PlayHighScore();

            FindObjectOfType<HallOfFamePanel>().Refresh(PlayerProgression.UserId, (int)tempEpisodeButton.EpisodeCode, tempEpisodeButton.Level);
        }
        else if (sender is VehicleButton)
        {
            VehicleInfoPanelActive = true;
            VehicleButton tempVehicleButton = sender as VehicleButton;

            AnimationManager.instance.PlayVehicleInfo();

            FindObjectOfType<VehicleInfoPanelScript>().Refresh((int)tempVehicleButton.VehicleCode);
        }
    }

    public void PlayButtonEnabler()
    {
        // Play is enabled only when both the selected episode and the selected vehicle are
        // available.
        if (GameInfo.SelectedEpisode.Available == true && GameInfo.SelectedVehicle.Available == true)
        {
            playButton.interactable = true;
        }
        else
        {
            playButton.interactable = false;
        }
    }

    public void PacketsButtonAndBuy10PackButtonEnabler()
    {
        // With nothing left to unlock, the 10-pack purchase is disabled and the clock shows the
        // all-unlocked text cached by UpdateMenuTexts.
        if (BellariaUtils.IsThereAnyThingLeftToUnlock() == false)
        {
            clockText.text = STRING_ALLUNLOCKED;
            Buy10PackButton.interactable = false;
        }
        else
        {
            Buy10PackButton.interactable = true;
        }
    }

    public void CheckBoxRewardButtonVisibility()
    {
        if (GameManager.AdsEnabled == true)
        {
            // This block can show the button as an interstitial box reward; the rewarded-video
            // check below runs after it, so when both are available the video version wins, and
            // its else hides the button only when no interstitial was offered either. Both
            // require more than 16 items left to unlock.
            bool interstitial = AdsSystem.adsSystem.IsInterstitialAvailable() && Supersonic.Agent.isInterstitialPlacementCapped("DefaultInterstitial") == false && howMany > 16;
            if (interstitial)
            {
                AdsSystem.adsSystem.BoxRewardVideo = false;
                BoxRewardButton.gameObject.SetActive(true);
                // When ads are disabled, none of this runs and the button keeps its current state.
                BoxRewardButton.transform.GetChild(0).GetComponent<Image>().overrideSprite = BoxRewardButtonGraphics[0];
            }
            if (AdsSystem.adsSystem.RewardVideosAvailable() && Supersonic.Agent.isRewardedVideoPlacementCapped("DefaultRewardedVideo") == false && howMany > 16)
            {
                AdsSystem.adsSystem.BoxRewardVideo = true;
                BoxRewardButton.gameObject.SetActive(true);
                BoxRewardButton.transform.GetChild(0).GetComponent<Image>().overrideSprite = BoxRewardButtonGraphics[1];
            }
            else if (!interstitial)
            {
                BoxRewardButton.gameObject.SetActive(false);
            }
        }
    }

    public void UpdateMenuTexts()
    {
        PlayButtonEnabler();

        // Refreshed here for the open-gifts text below and for the more-than-16 test in
        // CheckBoxRewardButtonVisibility.
        howMany = BellariaUtils.HowManyItemsThereAreLeftToUnlock();

        CustomizationItems = BellariaUtils.HowManyCustomizationItemsThereAreLeftToUnlock();

        // The open-gifts text gets the smaller of howMany and 5: with 3 items left it shows 3, and
        // with 12 it shows 5.
        if(howMany < 5)
        {
            STRING_GIFTSOPEN = BellariaLanguageManager.GetText("Menu.GiftsOpen", (howMany));
        }
        else
        {
            STRING_GIFTSOPEN = BellariaLanguageManager.GetText("Menu.GiftsOpen", 5);
        }

        if (PlayerProgression.PacketCount > 0)
        {
            instance.totalPacks.text = BellariaLanguageManager.GetText("Menu.GiftsInTheSack", PlayerProgression.PacketCount);
        }
        else
        {
            instance.totalPacks.text = BellariaLanguageManager.GetText("Menu.GiftsTheSackIsEmpty");
        }

        STRING_GIFTSNEEDMORE = BellariaLanguageManager.GetText("Menu.GiftsNeedMore", PlayerProgression.PacketCount);
        STRING_GIFTSNEXTIN = BellariaLanguageManager.GetText("Menu.GiftsNextIn");
        STRING_ALLUNLOCKED = BellariaLanguageManager.GetText("Menu.AllUnlocked");
        STRING_OPEN = BellariaLanguageManager.GetText("Common.Open");

        if (GameManager.AdsEnabled == true)
        {
            // While the pack timer runs, the reset button is offered when a video can be shown;
            // once the date passes, Update hides it.
            if (DateTime.Now < GameManager.PacketAvailableDate)
            {
                if (AdsSystem.adsSystem.RewardVideosAvailable() && Supersonic.Agent.isRewardedVideoPlacementCapped("DefaultRewardedVideo") == false)
                {
                    resetTimerButton.SetActive(true);
                }
                else
                {
                    resetTimerButton.SetActive(false);
                }
            }
        }
        else
        {
            resetTimerButton.SetActive(false);
        }
    }

    public void CheckEventSlots()
    {
        // Once the wait has passed, one event slot is granted and the session time is set to now.
        // While the condition holds, this repeats every second.
        if(DateTime.Now > GameManager.NextEventAvailable)
        {
            GameInfo.EventAmount = 1;
            PlayerProgression.NextEventSession = DateTime.Now;
        }
    }

    public void SelectTab(string tab)
    {
        // Every tab first hides the character settings view and the main camera and marks settings
        // visible; only Exit restores them.
        AnimationManager.instance.PlayCharacterSettings(false);
        CharacterSettings.instance.enableCamera(false);
        mainCamera.enabled = false;
        SettingsVisible = true;
        LanguagePanel.SetActive(false);

        for (int i = 0; i < tabs.Length; i++)
        {
            tabs[i].gameObject.SetActive(false);
        }

        switch (tab)
        {
            case "Exit":
                // Resumes normal time and unpauses before the panel closes.
                Time.timeScale = 1;
                GameManager.IsPaused = false;
                settingsPanel.SetActive(false);
                CharacterSettings.instance.changeCameraSettings(Enums.UIState.Menu);
                CharacterSettings.instance.enableCamera(true);
                mainCamera.enabled = true;
                SettingsVisible = false;
                MenuEvents.instance.FocusOnPlayButton();
                break;
            case "Store":
                tabs[0].gameObject.SetActive(true);
                purchaser.GetFormatedsPricesInMenu();
                purchaser.GetFormattedPricesInMenuForSupport();
                // The support slider is reset to tier 1 each time the store opens, and the
                // purchaser's tier follows it.
                SupportUsSlider.value = 1;
                purchaser.ChangeTier(SupportUsSlider.value);
                purchaser.GetFormattedPriceForDashboard();
                purchaser.GetFormattedPriceForCharacterParts();
                break;
            case "Character":
                tabs[1].gameObject.SetActive(true);
                CharacterSettings.instance.changeCameraSettings(Enums.UIState.Settings);
                CharacterSettings.instance.enableCamera(true);
                AnimationManager.instance.PlayCharacterSettings(true);
                // The Switch On image mirrors the current toggle value.
                RandomizerSwitch.FindChild("Switch On").GetComponent<Image>().enabled = CharacterSettings.IsRandomizerOn;
                break;
            case "Settings":
                tabs[2].gameObject.SetActive(true);
                HandleFlags(PlayerPrefs.GetString("CURRENT_LANGUAGE_V2"));
                break;
            case "Stats":
                tabs[3].gameObject.SetActive(true);
                GooglePlayGameServicesPanel.SetActive(true);
                break;
            case "Help":
                tabs[4].gameObject.SetActive(true);
                GameEvents.instance.OnHelpChangePageButtonClick(0);
                break;
            case "Credits":
                tabs[5].gameObject.SetActive(true);
                break;
            case "Sounds":
                tabs[6].gameObject.SetActive(true);
                SFXSwitch.FindChild("Switch On").GetComponent<Image>().enabled = SoundManager.SFXEnabled;
                MusicSwitch.FindChild("Switch On").GetComponent<Image>().enabled = SoundManager.MusicEnabled;
                ValintaSwitch.FindChild("Switch On").GetComponent<Image>().enabled = SoundManager.ValintaEnabled;
                ValintaPlayerSettings.SetActive(SoundManager.ValintaEnabled);
                break;
            // An unknown name shows the Settings tab but skips the flag update that the Settings
            // case does.
            default:
                tabs[2].gameObject.SetActive(true);
                break;
        }
    }

    public void UpdateHealthText(int health, int hitForce)
    {
        // Bands are above 70 white, 31 to 70 yellow, 0 to 30 orange and below 0 blue, so 30 falls
        // in the orange band.
        if (health > 70)
        {
            healthText.color = new Color32(255, 255, 255, 255);
        }

        if (health <= 70 && health > 30)
        {
            healthText.color = new Color32(255, 237, 96, 255);
        }

        if (health <= 30 && health >= 0)
        {
            healthText.color = new Color32(255, 123, 75, 255);
        }

        if (health < 0)
        {
            healthText.color = new Color32(19, 132, 212, 255);
        }

        healthText.text = health.ToString();
        // Shown with a leading minus, so 15 reads -15.
        hitForceText.text = "-" + hitForce;
    }


    public void organizeBoosters()
    {
        // Spacing starts at 21 units and shrinks when the icons would overflow the panel width.
        float Marginal = 21;

        float underCanvasWidht = boostersPanel.rect.width;

        if (boosters.Count != 0)
        {
            // Ratio of panel width to the width the icons need. At 210 wide with 5 icons it is 2,
            // so spacing stays 21 and x runs -105, -84 and so on. With 20 icons it is 0.5, so
            // spacing becomes 10.5 and 20 * 10.5 = 210 fills the panel.
            float AvailableSpace = underCanvasWidht / (Marginal * boosters.Count);

            if (AvailableSpace < 1)
            {

                Marginal = AvailableSpace * Marginal;
            }

            for (int i = 0; i < boosters.Count; i++)
            {
                var temp = boosters[i].BoosterRectTransform;
                // x is measured from the panel center, so the first icon sits at the left edge.
                temp.localPosition = new Vector2((Marginal * i) - (underCanvasWidht / 2), 0);
                boosters[i].BoosterRectTransform = temp;
            }
        }
    }

    public void addNewBooster(Sprite boosterIcon, Enums.BoosterItems boosterName)
    {
        RectTransform tempRect = Instantiate(boosterPrefab);
        tempRect.GetComponentInChildren<Image>().sprite = boosterIcon;
        tempRect.transform.SetParent(boostersPanel, false);

        // BoosterEnumNmbr copies the enum value so equality can be tested by number alone.
        boosters.Add(new Boosteri { BoosterName = boosterName, BoosterRectTransform = tempRect, BoosterEnumNmbr = (int)boosterName });
        organizeBoosters();
    }

    public void disappearBooster(Enums.BoosterItems boosterName)
    {
        // Only the first entry with that name is handled per call. A booster added twice keeps two
        // entries.
        if (boosters.Contains(new Boosteri { BoosterEnumNmbr = (int)boosterName }))
        {
            for (int i = 0; i < boosters.Count; i++)
            {
                if (boosters[i].BoosterName == boosterName)
                {
                    RectTransform tempRect = boosters[i].BoosterRectTransform;
                    tempRect.GetComponent<Animator>().SetTrigger("Disappear");

                    // The coroutine body up to its yield runs inside StartCoroutine, so removal,
                    // destruction and re-layout happen right away and index i still points at the
                    // matching entry.
                    StartCoroutine(destroyBooster(i, tempRect));
                    break;
                }
            }
        }

    }

    IEnumerator destroyBooster(int i, RectTransform temp)
    {
        boosters.RemoveAt(i);
        Destroy(temp.gameObject);
        organizeBoosters();
        yield return null;
    }

    public void UIStateChange(Enums.UIState newState)
    {
        // Asking for the current state does nothing. Pause changes neither the time scale nor the
        // stored state.
        if (GameManager.currentUIState == newState)
        {
            return;
        }

        switch (newState)
        {
            case Enums.UIState.Menu:
                Time.timeScale = 1f;
                GameManager.currentUIState = Enums.UIState.Menu;
                break;
            case Enums.UIState.Game:
                Time.timeScale = 1f;
                AnimationManager.instance.PlayGame();
                GameManager.currentUIState = Enums.UIState.Game;
                break;
            case Enums.UIState.Pause:
                break;
        }
    }

    public void HandleFlags(string language)
    {
        switch (language)
        {
            case "en":
                // Flags is indexed by the LanguageFlags value. "es" leaves the icon unchanged, and
                // unknown codes fall back to the British flag.
                LanguageButton.FindChild("Icon").GetComponent<Image>().sprite = Flags[(int)Enums.LanguageFlags.British];
                break;
            case "fi":
                LanguageButton.FindChild("Icon").GetComponent<Image>().sprite = Flags[(int)Enums.LanguageFlags.Finnish];
                break;
            case "es":
                break;
            case "ru":
                LanguageButton.FindChild("Icon").GetComponent<Image>().sprite = Flags[(int)Enums.LanguageFlags.Russian];
                break;
            case "de":
                LanguageButton.FindChild("Icon").GetComponent<Image>().sprite = Flags[(int)Enums.LanguageFlags.German];
                break;
            case "ja":
                LanguageButton.FindChild("Icon").GetComponent<Image>().sprite = Flags[(int)Enums.LanguageFlags.Japanese];
                break;
            case "ko-KR":
                LanguageButton.FindChild("Icon").GetComponent<Image>().sprite = Flags[(int)Enums.LanguageFlags.Korean];
                break;
            case "zh-CHS":
                LanguageButton.FindChild("Icon").GetComponent<Image>().sprite = Flags[(int)Enums.LanguageFlags.Chinese];
                break;
            default:
                LanguageButton.FindChild("Icon").GetComponent<Image>().sprite = Flags[(int)Enums.LanguageFlags.British];
                break;
        }
    }

    public void CheckStoreButtons()
    {
        // DashboardOneShot shows the dashboard once and is cleared here, so later calls depend
        // only on IsDashboardBought.
        if (GameManager.IsDashboardBought || GameManager.DashboardOneShot == true)
        {
            Dashboard.SetActive(true);
            DashboardButton.interactable = false;
            GameManager.DashboardOneShot = false;
        }
        else
        {
            Dashboard.SetActive(false);
            DashboardButton.interactable = true;
        }
        // All returns true for an empty list, so having no character parts also disables the
        // button.
        if (PlayerProgression.CharacterParts.All(x => x.Owned))
        {
            CharacterPartsButton.interactable = false;
        }
        else
        {
            CharacterPartsButton.interactable = true;
        }
    }

    public void UpdateScoresCallback(PHP.HighscoreResponse response)
    {
        // Only logs the response's Highscores to the console; the UI is not changed.
        Debug.Log("Näitä pitäs lätkiä käyttöliittymään: " + response.Highscores);
    }

    public void GetScoresCallback(PHP.HighscoreResponse response)
    {
        // Same as UpdateScoresCallback: only logs Highscores.
        Debug.Log("Näitä pitäs lätkiä käyttöliittymään: " + response.Highscores);
    }
}
