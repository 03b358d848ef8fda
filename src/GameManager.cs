/*
 * Holds the game's session-wide state in static properties and saves the player's selections in
 * PlayerPrefs. The one GameManager object survives scene loads and runs the startup and shutdown
 * work. Vehicle and episode indices are read from PlayerPrefs once and then cached; -1 means a
 * random pick from PlayerProgression, and writing either index also updates GameInfo. Colour,
 * sticker, hubcap and special indices are stored per vehicle, and the instance's
 * SecondaryVehicleIndex decides which vehicle's key is used, so they need a GameManager in the
 * scene. Start detects Android TV to set feature flags, works out the event count and schedules
 * notifications; OnApplicationQuit repairs unavailable selections, saves and schedules the event
 * notification.
 */
using UnityEngine;
using System;
using System.Linq;

public class GameManager : MonoBehaviour
{
    private static GameManager _instance;
    /// <summary>
    /// Looks up the scene's GameManager on first use and caches it. Until one exists, the lookup
    /// runs again on every access, and the customisation properties below read
    /// SecondaryVehicleIndex through this accessor.
    /// </summary>
    public static GameManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<GameManager>();
            }
            return _instance;
        }
    }

    // PlayerPref strings
    const string SELECTED_EPISODE_INDEX = "SELECTED_EPISODE_INDEX";
    const string SELECTED_VEHICLE_INDEX = "SELECTED_VEHICLE_INDEX";
    const string DASHBOARD_BOUGHT = "DASHBOARD_BOUGHT";
    const string CHARACTERPARTS_BOUGHT = "CHARACTERPARTS_BOUGHT";
    const string SELECTED_COLOR_INDEX_INTERCEPTOR = "SELECTED_COLOR_INDEX_INTERCEPTOR";
    const string SELECTED_COLOR_INDEX_MONSTER = "SELECTED_COLOR_INDEX_MONSTER";
    const string SELECTED_COLOR_INDEX_THUNDER = "SELECTED_COLOR_INDEX_THUNDER";
    const string SELECTED_COLOR_INDEX_RALLY = "SELECTED_COLOR_INDEX_RALLY";
    const string SELECTED_COLOR_INDEX_BUGGY = "SELECTED_COLOR_INDEX_BUGGY";
	const string SELECTED_COLOR_INDEX_TRIFORCE = "SELECTED_COLOR_INDEX_TRIFORCE";
    const string SELECTED_STICKER_INDEX_INTERCEPTOR = "SELECTED_STICKER_INDEX_INTERCEPTOR";
    const string SELECTED_STICKER_INDEX_MONSTER = "SELECTED_STICKER_INDEX_MONSTER";
    const string SELECTED_STICKER_INDEX_THUNDER = "SELECTED_STICKER_INDEX_THUNDER";
    const string SELECTED_STICKER_INDEX_RALLY = "SELECTED_STICKER_INDEX_RALLY";
    const string SELECTED_STICKER_INDEX_BUGGY = "SELECTED_STICKER_INDEX_BUGGY";
    const string SELECTED_STICKER_INDEX_TRIFORCE = "SELECTED_STICKER_INDEX_TRIFORCE";
    const string SELECTED_HUBCAP_INDEX_RANDOM = "SELECTED_HUBCAP_INDEX_RANDOM";
    const string SELECTED_HUBCAP_INDEX_INTERCEPTOR = "SELECTED_HUBCAP_INDEX_INTERCEPTOR";
    const string SELECTED_HUBCAP_INDEX_MONSTER = "SELECTED_HUBCAP_INDEX_MONSTER";
    const string SELECTED_HUBCAP_INDEX_THUNDER = "SELECTED_HUBCAP_INDEX_THUNDER";
    const string SELECTED_HUBCAP_INDEX_RALLY = "SELECTED_HUBCAP_INDEX_RALLY";
    const string SELECTED_HUBCAP_INDEX_BUGGY = "SELECTED_HUBCAP_INDEX_BUGGY";
    const string SELECTED_HUBCAP_INDEX_TRIFORCE = "SELECTED_HUBCAP_INDEX_TRIFORCE";
    const string SELECTED_SPECIAL_INDEX_INTERCEPTOR = "SELECTED_SPECIAL_INDEX_INTERCEPTOR";
    const string SELECTED_SPECIAL_INDEX_MONSTER = "SELECTED_SPECIAL_INDEX_MONSTER";
    const string SELECTED_SPECIAL_INDEX_THUNDER = "SELECTED_SPECIAL_INDEX_THUNDER";
    const string SELECTED_SPECIAL_INDEX_RALLY = "SELECTED_SPECIAL_INDEX_RALLY";
    const string SELECTED_SPECIAL_INDEX_BUGGY = "SELECTED_SPECIAL_INDEX_BUGGY";
    const string SELECTED_SPECIAL_INDEX_TRIFORCE = "SELECTED_SPECIAL_INDEX_TRIFORCE";

    /// <summary>
    /// These four hold the key that the matching property picked most recently. If
    /// SecondaryVehicleIndex is outside -1..5, the switch leaves the key unchanged, so the read or
    /// write uses the previous vehicle's key, or this generic key if none was picked yet.
    /// </summary>
    static string SELECTED_COLOR_INDEX = "SELECTED_COLOR_INDEX";
    static string SELECTED_STICKER_INDEX = "SELECTED_STICKER_INDEX";
    static string SELECTED_HUBCAP_INDEX = "SELECTED_HUBCAP_INDEX";
    static string SELECTED_SPECIAL_INDEX = "SELECTED_SPECIAL_INDEX";

    private static bool _isDead;
    private static bool _levelStarted;

    /// <summary>
    /// Chooses which vehicle's customisation keys the Selected*Index properties use: 0..5 pick a
    /// vehicle and -1 means random. GameInit sets it to the spawned vehicle's ID before it applies
    /// customisations.
    /// </summary>
    public int SecondaryVehicleIndex = 0;

    /// <summary>
    /// Nullable so that PlayerPrefs is read only on the first get. After that, the cached value is
    /// returned until the setter replaces it.
    /// </summary>
    static int? _selectedVehicleIndex;
    static int? _selectedEpisodeIndex;
    

    static int _selectedColorIndex;
    static int _selectedStickerIndex;
    static int _selectedHubcapIndex;
    static int _selectedSpecialIndex;
    static Color32 _randomizedColor;
    static bool _dashboardOneShot;

    static Enums.UIState _currentUIState;
    static bool? _boxReward;
    static bool? _giveSecond;
    public static bool IsPaused;

    public static int UIDescendingTimer;
    public static int UIAscendingTimer;

    public static int FailCounter = 0;

    private bool IsSaved = true;

    /// <summary>
    /// Setting this to true also clears AdWatchedGiveMoreBoosters, so a reward from an ad watched
    /// during one run does not carry into the next. Setting it to false leaves that flag unchanged.
    /// </summary>
    public static bool IsDead
    {
        get { return _isDead; }
        set
        {
            _isDead = value;
            if (value)
            {
                AdWatchedGiveMoreBoosters = false;
            }
        }
    }

    public static bool LevelStarted
    {
        get { return _levelStarted; }
        set { _levelStarted = value; }
    }


    public static int SelectedVehicleIndexBeforeEvent { get; set; }
    public static int SelectedEpisodeIndexBeforeEvent { get; set; }
    public static int SlotMachineVehicle { get; set; }
    public static int SlotMachineEpisode { get; set; }

    public static int SelectedVehicleIndex
    {
        get
        {
            // A missing key gives -1, so a new player starts on a random vehicle.
            if (!_selectedVehicleIndex.HasValue)
                _selectedVehicleIndex = PlayerPrefs.GetInt(SELECTED_VEHICLE_INDEX, -1);

            return _selectedVehicleIndex.Value;
        }
        set
        {
            // PlayerPrefs and the cache are updated before GameInfo, so a getter called while
            // GameInfo is being updated already returns the new index.
            PlayerPrefs.SetInt(SELECTED_VEHICLE_INDEX, value);
            _selectedVehicleIndex = value;
            if (value == -1)
            {
                // -1 is kept as the stored index, but GameInfo gets a concrete vehicle from
                // PlayerProgression, so each assignment of -1 can pick a different vehicle.
                GameInfo.SelectedVehicle = PlayerProgression.GetRandomVehicle();
            }
            else
            {
                GameInfo.SetVehicle(value);

            }
        }
    }

    public static int SelectedEpisodeIndex
    {
        get
        {
            // Same lazy read as the vehicle index, with -1 as the default that stands for a random
            // episode.
            if (!_selectedEpisodeIndex.HasValue)
                _selectedEpisodeIndex = PlayerPrefs.GetInt(SELECTED_EPISODE_INDEX, -1);

            return _selectedEpisodeIndex.Value;
        }
        set
        {
            PlayerPrefs.SetInt(SELECTED_EPISODE_INDEX, value);
            _selectedEpisodeIndex = value;
            if (value == -1)
            {
                // For -1, the index stays -1 while GameInfo gets a random episode.
                GameInfo.SelectedEpisode = PlayerProgression.GetRandomEpisode();
            }
            else
            {
                GameInfo.SetEpisode(value);
            }
        }
    }

    public static int SelectedColorIndex
    {
        get
        {
            // Example: SecondaryVehicleIndex 2 selects the Thunder key, and if that key was never
            // saved the getter returns 0. For -1 the getter returns early with a fresh random
            // colour on every read and never touches PlayerPrefs.
            switch (GameManager.instance.SecondaryVehicleIndex)
            {
                case -1:
                    _selectedColorIndex = PlayerProgression.GetRandomColor();
                    return _selectedColorIndex;
                case 0:
                    SELECTED_COLOR_INDEX = SELECTED_COLOR_INDEX_INTERCEPTOR;
                    break;
                case 1:
                    SELECTED_COLOR_INDEX = SELECTED_COLOR_INDEX_MONSTER;
                    break;
                case 2:
                    SELECTED_COLOR_INDEX = SELECTED_COLOR_INDEX_THUNDER;
                    break;
                case 3:
                    SELECTED_COLOR_INDEX = SELECTED_COLOR_INDEX_RALLY;
                    break;
                case 4:
                    SELECTED_COLOR_INDEX = SELECTED_COLOR_INDEX_BUGGY;
                    break;
				case 5:
					SELECTED_COLOR_INDEX = SELECTED_COLOR_INDEX_TRIFORCE;
					break;
                default:
                    break;
            }

            var hasValue = PlayerPrefs.HasKey(SELECTED_COLOR_INDEX);

            if (hasValue)
            {
                _selectedColorIndex = PlayerPrefs.GetInt(SELECTED_COLOR_INDEX);

            }
            else
            {
                _selectedColorIndex = 0;
            }
            return _selectedColorIndex;
        }
        set
        {
            switch (GameManager.instance.SecondaryVehicleIndex)
            {
                // For random (-1), the caller's value is replaced by a random colour, and that
                // colour is written under the Interceptor key. Afterwards, the Interceptor's saved
                // colour has changed.
                case -1:
                    SELECTED_COLOR_INDEX = SELECTED_COLOR_INDEX_INTERCEPTOR;
                    value = PlayerProgression.GetRandomColor();
                    break;
                case 0:
                    SELECTED_COLOR_INDEX = SELECTED_COLOR_INDEX_INTERCEPTOR;
                    break;
                case 1:
                    SELECTED_COLOR_INDEX = SELECTED_COLOR_INDEX_MONSTER;
                    break;
                case 2:
                    SELECTED_COLOR_INDEX = SELECTED_COLOR_INDEX_THUNDER;
                    break;
                case 3:
                    SELECTED_COLOR_INDEX = SELECTED_COLOR_INDEX_RALLY;
                    break;
                case 4:
                    SELECTED_COLOR_INDEX = SELECTED_COLOR_INDEX_BUGGY;
                    break;
                case 5:
                    SELECTED_COLOR_INDEX = SELECTED_COLOR_INDEX_TRIFORCE;
                    break;
                default:
                    break;
            }

            // The cache is written on every set, but the getter always reads PlayerPrefs again, so
            // the cache only mirrors the last value read or written.
            _selectedColorIndex = value;
            PlayerPrefs.SetInt(SELECTED_COLOR_INDEX, value);
        }
    }

    public static int SelectedStickerIndex
    {
        get
        {
            // Uses the same key mapping as SelectedColorIndex. -1 returns a new random sticker on
            // each read, and a missing key reads as 0.
            switch (GameManager.instance.SecondaryVehicleIndex)
            {
                case -1:
                    _selectedStickerIndex = PlayerProgression.GetRandomSticker();
                    return _selectedStickerIndex;
                case 0:
                    SELECTED_STICKER_INDEX = SELECTED_STICKER_INDEX_INTERCEPTOR;
                    break;
                case 1:
                    SELECTED_STICKER_INDEX = SELECTED_STICKER_INDEX_MONSTER;
                    break;
                case 2:
                    SELECTED_STICKER_INDEX = SELECTED_STICKER_INDEX_THUNDER;
                    break;
                case 3:
                    SELECTED_STICKER_INDEX = SELECTED_STICKER_INDEX_RALLY;
                    break;
                case 4:
                    SELECTED_STICKER_INDEX = SELECTED_STICKER_INDEX_BUGGY;
                    break;
                case 5:
                    SELECTED_STICKER_INDEX = SELECTED_STICKER_INDEX_TRIFORCE;
                    break;
                default:
                    break;
            }
            var hasValue = PlayerPrefs.HasKey(SELECTED_STICKER_INDEX);

            if (hasValue)
            {
                _selectedStickerIndex = PlayerPrefs.GetInt(SELECTED_STICKER_INDEX);
            }
            else
            {
                _selectedStickerIndex = 0;
            }
            return _selectedStickerIndex;
        }
        set
        {
            switch (GameManager.instance.SecondaryVehicleIndex)
            {
                // As with colours, a random vehicle ignores the given value and saves a random
                // sticker under the Interceptor key.
                case -1:
                    SELECTED_STICKER_INDEX = SELECTED_STICKER_INDEX_INTERCEPTOR;
                    value = PlayerProgression.GetRandomSticker();
                    break;
                case 0:
                    SELECTED_STICKER_INDEX = SELECTED_STICKER_INDEX_INTERCEPTOR;
                    break;
                case 1:
                    SELECTED_STICKER_INDEX = SELECTED_STICKER_INDEX_MONSTER;
                    break;
                case 2:
                    SELECTED_STICKER_INDEX = SELECTED_STICKER_INDEX_THUNDER;
                    break;
                case 3:
                    SELECTED_STICKER_INDEX = SELECTED_STICKER_INDEX_RALLY;
                    break;
                case 4:
                    SELECTED_STICKER_INDEX = SELECTED_STICKER_INDEX_BUGGY;
                    break;
                case 5:
                    SELECTED_STICKER_INDEX = SELECTED_STICKER_INDEX_TRIFORCE;
                    break;
                default:
                    break;
            }

            _selectedStickerIndex = value;
            PlayerPrefs.SetInt(SELECTED_STICKER_INDEX, value);
        }
    }

    public static int SelectedHubcapIndex
    {
        get
        {
            // Same pattern as the colour and sticker properties: random for -1, a per-vehicle key
            // for 0..5, and 0 when nothing is stored.
            switch (GameManager.instance.SecondaryVehicleIndex)
            {
                case -1:
                    _selectedHubcapIndex = PlayerProgression.GetRandomHubcap();
                    return _selectedHubcapIndex;
                case 0:
                    SELECTED_HUBCAP_INDEX = SELECTED_HUBCAP_INDEX_INTERCEPTOR;
                    break;
                case 1:
                    SELECTED_HUBCAP_INDEX = SELECTED_HUBCAP_INDEX_MONSTER;
                    break;
                case 2:
                    SELECTED_HUBCAP_INDEX = SELECTED_HUBCAP_INDEX_THUNDER;
                    break;
                case 3:
                    SELECTED_HUBCAP_INDEX = SELECTED_HUBCAP_INDEX_RALLY;
                    break;
                case 4:
                    SELECTED_HUBCAP_INDEX = SELECTED_HUBCAP_INDEX_BUGGY;
                    break;
                case 5:
                    SELECTED_HUBCAP_INDEX = SELECTED_HUBCAP_INDEX_TRIFORCE;
                    break;
                default:
                    break;
            }
            var hasValue = PlayerPrefs.HasKey(SELECTED_HUBCAP_INDEX);

            if (hasValue)
            {
                _selectedHubcapIndex = PlayerPrefs.GetInt(SELECTED_HUBCAP_INDEX);
            }
            else
            {
                _selectedHubcapIndex = 0;
            }
            return _selectedHubcapIndex;
        }
        set
        {
            switch (GameManager.instance.SecondaryVehicleIndex)
            {
                // A random vehicle saves a random hubcap under the Interceptor key and discards
                // the passed value.
                case -1:
                    SELECTED_HUBCAP_INDEX = SELECTED_HUBCAP_INDEX_INTERCEPTOR;
                    value = PlayerProgression.GetRandomHubcap();
                    break;
                case 0:
                    SELECTED_HUBCAP_INDEX = SELECTED_HUBCAP_INDEX_INTERCEPTOR;
                    break;
                case 1:
                    SELECTED_HUBCAP_INDEX = SELECTED_HUBCAP_INDEX_MONSTER;
                    break;
                case 2:
                    SELECTED_HUBCAP_INDEX = SELECTED_HUBCAP_INDEX_THUNDER;
                    break;
                case 3:
                    SELECTED_HUBCAP_INDEX = SELECTED_HUBCAP_INDEX_RALLY;
                    break;
                case 4:
                    SELECTED_HUBCAP_INDEX = SELECTED_HUBCAP_INDEX_BUGGY;
                    break;
                case 5:
                    SELECTED_HUBCAP_INDEX = SELECTED_HUBCAP_INDEX_TRIFORCE;
                    break;
                default:
                    break;
            }

            _selectedHubcapIndex = value;
            PlayerPrefs.SetInt(SELECTED_HUBCAP_INDEX, value);
        }
    }

    public static int SelectedSpecialIndex
    {
        get
        {
            // Unlike the other customisations, specials have no random case, and -1 maps to the
            // Interceptor key.
            switch (GameManager.instance.SecondaryVehicleIndex)
            {
                case -1:
                    SELECTED_SPECIAL_INDEX = SELECTED_SPECIAL_INDEX_INTERCEPTOR;
                    break;
                case 0:
                    SELECTED_SPECIAL_INDEX = SELECTED_SPECIAL_INDEX_INTERCEPTOR;
                    break;
                case 1:
                    SELECTED_SPECIAL_INDEX = SELECTED_SPECIAL_INDEX_MONSTER;
                    break;
                case 2:
                    SELECTED_SPECIAL_INDEX = SELECTED_SPECIAL_INDEX_THUNDER;
                    break;
                case 3:
                    SELECTED_SPECIAL_INDEX = SELECTED_SPECIAL_INDEX_RALLY;
                    break;
                case 4:
                    SELECTED_SPECIAL_INDEX = SELECTED_SPECIAL_INDEX_BUGGY;
                    break;
                case 5:
                    SELECTED_SPECIAL_INDEX = SELECTED_SPECIAL_INDEX_TRIFORCE;
                    break;
                default:
                    break;
            }

            var hasValue = PlayerPrefs.HasKey(SELECTED_SPECIAL_INDEX);

            if (hasValue)
            {
                _selectedSpecialIndex = PlayerPrefs.GetInt(SELECTED_SPECIAL_INDEX);
            }
            else
            {
                _selectedSpecialIndex = 0;
            }
            return _selectedSpecialIndex;
        }
        set
        {
            switch (GameManager.instance.SecondaryVehicleIndex)
            {
                // The caller's value is kept here and saved under the Interceptor key; no random
                // special is drawn.
                case -1:
                    SELECTED_SPECIAL_INDEX = SELECTED_SPECIAL_INDEX_INTERCEPTOR;
                    break;
                case 0:
                    SELECTED_SPECIAL_INDEX = SELECTED_SPECIAL_INDEX_INTERCEPTOR;
                    break;
                case 1:
                    SELECTED_SPECIAL_INDEX = SELECTED_SPECIAL_INDEX_MONSTER;
                    break;
                case 2:
                    SELECTED_SPECIAL_INDEX = SELECTED_SPECIAL_INDEX_THUNDER;
                    break;
                case 3:
                    SELECTED_SPECIAL_INDEX = SELECTED_SPECIAL_INDEX_RALLY;
                    break;
                case 4:
                    SELECTED_SPECIAL_INDEX = SELECTED_SPECIAL_INDEX_BUGGY;
                    break;
                case 5:
                    SELECTED_SPECIAL_INDEX = SELECTED_SPECIAL_INDEX_TRIFORCE;
                    break;
                default:
                    break;
            }

            _selectedSpecialIndex = value;
            PlayerPrefs.SetInt(SELECTED_SPECIAL_INDEX, value);
        }
    }

    /// <summary>
    /// Held only in memory, so it resets to the default Color32 when the application restarts.
    /// </summary>
    public static Color32 RandomizedColor
    {
        get
        {
            return _randomizedColor;
        }
        set
        {
            _randomizedColor = value;
        }
    }

    public static bool IsDashboardBought
    {
        get
        {
            // Stored as the string "TRUE" or "FALSE". A missing key, or any other string, reads as
            // false, and the comparison is case-sensitive.
            var hasValue = PlayerPrefs.HasKey(DASHBOARD_BOUGHT);

            if (hasValue)
            {
                var value = PlayerPrefs.GetString(DASHBOARD_BOUGHT);
                if (value.Equals("TRUE"))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        set
        {
            // Writes "FALSE" instead of deleting the key, so after any set the key exists.
            if (value)
            {
                PlayerPrefs.SetString(DASHBOARD_BOUGHT, "TRUE");
            }
            else
            {
                PlayerPrefs.SetString(DASHBOARD_BOUGHT, "FALSE");
            }
        }
    }

    public static bool DashboardOneShot
    {
        get
        {
            return _dashboardOneShot;
        }
        set
        {
            _dashboardOneShot = value;
        }
    }

    /// <summary>
    /// Uses the same string encoding as IsDashboardBought, under its own key.
    /// </summary>
    public static bool CharacterPartsBought
    {
        get
        {
            var hasValue = PlayerPrefs.HasKey(CHARACTERPARTS_BOUGHT);

            if (hasValue)
            {
                var value = PlayerPrefs.GetString(CHARACTERPARTS_BOUGHT);
                if (value.Equals("TRUE"))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        set
        {
            if (value)
            {
                PlayerPrefs.SetString(CHARACTERPARTS_BOUGHT, "TRUE");
            }
            else
            {
                PlayerPrefs.SetString(CHARACTERPARTS_BOUGHT, "FALSE");
            }
        }
    }

    public static event PlayFXEventHandler OnPlayFX;
    public delegate void PlayFXEventHandler(bool play);
    

    public static Enums.UIState currentUIState
    {
        get { return _currentUIState; }
        // Only Menu and Game change LevelStarted and notify OnPlayFX listeners (false for Menu,
        // true for Game). Any other state is just stored, and the effects stay as they were.
        set
        {
            _currentUIState = value;
            if (_currentUIState == Enums.UIState.Menu)
            {
                LevelStarted = false;
                OnPlayFX(false);
            }
            else if(_currentUIState == Enums.UIState.Game)
            {
                LevelStarted = true;
                OnPlayFX(true);
            }
        }
    }

    

    /// <summary>
    /// Lazily defaults to false and is never saved, so a restart clears a pending box reward.
    /// </summary>
    public static bool BoxRewardAdWatchedGiveBoosters
    {
        get
        {
            if (!_boxReward.HasValue)
            {
                _boxReward = false;
            }
            return _boxReward.Value;
        }
        set
        {
            _boxReward = value;
        }
    }

    public static bool GiveSecondBooster
    {
        // Lazily defaults to false and is kept in memory only.
        get {
            if (!_giveSecond.HasValue)
            {
                _giveSecond = false;
            }

            return _giveSecond.Value; }
        set { _giveSecond = value; }
    }

    public static bool AdWatchedGiveMoreBoosters { get; set; }

    /// <summary>
    /// Example: a last packet session at 12:00 gives 12:10.
    /// </summary>
    public static System.DateTime PacketAvailableDate { get { return PlayerProgression.LastPacketSession.AddMinutes(10); } }

    public static System.DateTime EventSessionAvailableDate { get { return PlayerProgression.LastEventSession.AddHours(4); } set { } }
    /// <summary>
    /// Used by CalculateEventAmount: an event is due only once the current time passes
    /// NextEventSession plus four hours.
    /// </summary>
    public static System.DateTime NextEventAvailable { get { return PlayerProgression.NextEventSession.AddHours(4); } set { } }

    public static float LevelStartingPositionX { get; set; }

    public static int SelectedHallOfFameIndex { get; set; }

    public static bool GamePadEnabled { get; set; }

    public static bool FacebookEnabled { get; set; }

    public static bool IAPs { get; set; }

    public static bool AdsEnabled { get; set; }

    public static bool NotificationsEnabled { get; set; }

    private void Awake ()
    {
        // Keeps this object alive across scene loads. GameInit instantiates the prefab only on the
        // first start, so there is one manager per run.
        DontDestroyOnLoad(transform.gameObject);
    }

    private void Start ()
    {
        // TimeManager is initialised before any time-based work below.
        TimeManager.instance.Init();

        // Stores the current local time as DateTime.ToBinary, written as a decimal string.
        PlayerPrefs.SetString("sysString", System.DateTime.Now.ToBinary().ToString());

        // Runs before the notification scheduling, so SetEventAvailableNotification (called on
        // quit) uses the adjusted GameInfo.EventAmount.
        CalculateEventAmount();
        

        // Check if the platform is Android TV
        AndroidJavaClass UnityPlayerFromGameManager = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = UnityPlayerFromGameManager.GetStatic<AndroidJavaObject>("currentActivity");

        AndroidJavaClass contextClass = new AndroidJavaClass("android.content.Context");

        AndroidJavaObject uiModeService = contextClass.GetStatic<AndroidJavaObject>("UI_MODE_SERVICE");
        AndroidJavaObject objUIModeManager = currentActivity.Call<AndroidJavaObject>("getSystemService", uiModeService);
        // Asks Android's UiModeManager for the device's mode type. The result is compared with
        // Configuration.UI_MODE_TYPE_TELEVISION to tell a TV from a phone or tablet.
        int currentModeType = objUIModeManager.Call<int>("getCurrentModeType");


        AndroidJavaClass configurationClass = new AndroidJavaClass("android.content.res.Configuration");

        int modeTelevision = configurationClass.GetStatic<int>("UI_MODE_TYPE_TELEVISION");

        if (modeTelevision == currentModeType)
        {
            // ANDROID TV.
            GamePadEnabled = true;

            // Both branches enable IAPs and ads. A TV also turns on the gamepad and turns off
            // Facebook and notifications.
            IAPs = true;
            FacebookEnabled = false;
            AdsEnabled = true;
            NotificationsEnabled = false;
        }
        else
        {
            // Mobile or tablet
            FacebookEnabled = true;

            // GamePadEnabled is not set on this branch, so it keeps its current value, which is
            // false unless something else set it.
            IAPs = true;
            AdsEnabled = true;
            NotificationsEnabled = true;
        }

        // Gated by both the player's setting (GameInfo) and the device type, so a TV schedules none.
        if (GameInfo.NotificationsEnabled && NotificationsEnabled)
        {
            // Notification IDs 0 and 2 are cancelled and then rescheduled, so each start pushes
            // them forward instead of stacking copies.
            SetComeBackNotification();
            SetDeleteGameNotification();
        }
    }

    /// <summary>
    /// Saves player data on every scene load, so progress up to the scene change is persisted.
    /// </summary>
    private void OnLevelWasLoaded(int level)
    {
        // Force save
        BellariaUtils.SaveBOBPlayerData();
    }

    private void OnApplicationQuit()
    {
        // If the selected episode has become unavailable, the last available one in
        // PlayerProgression order is chosen. Assigning through the property also writes
        // PlayerPrefs and GameInfo, and -1 (random) is left alone.
        if (SelectedEpisodeIndex != -1 &&
            !GameInfo.SelectedEpisode.Available)
        {
            // Is the selected item no longer available
            Episode availableEpisode = PlayerProgression.Episodes.Where(x => x.Available == true).LastOrDefault();
            SelectedEpisodeIndex = PlayerProgression.Episodes.IndexOf(availableEpisode);
        }

        if (SelectedVehicleIndex != -1 &&
            !GameInfo.SelectedVehicle.Available)
        {
            // Same repair for the vehicle: the last available vehicle in list order replaces one
            // that is no longer available.
            Vehicle availableVehicle = PlayerProgression.Vehicles.Where(x => x.Available == true).LastOrDefault();
            SelectedVehicleIndex = PlayerProgression.Vehicles.IndexOf(availableVehicle);
        }

        // Saving comes after both repairs, so the corrected selections are the ones stored.
        BellariaUtils.SaveBOBPlayerData();
        if (GameInfo.NotificationsEnabled && NotificationsEnabled) SetEventAvailableNotification();
    }

    public void SetComeBackNotification()
    {
        // The time between now and the same time tomorrow, about 86400 seconds. Both calls read
        // the clock separately, so the truncated int can come out a second short.
        var defaultTime = System.DateTime.Now.AddDays(1) - System.DateTime.Now;

        // Cancelling ID 0 first leaves only one comeback notification scheduled.
        NotificationManager.Instance.CancelScheculedLocalNotification(0);
        NotificationManager.Instance.ScheculeLocalNotification(0, Bellaria.Localization.BellariaLanguageManager.GetText("Notification.Hey"), Bellaria.Localization.BellariaLanguageManager.GetText("Notification.ComeBack"), (int)defaultTime.TotalSeconds);
    }

    public void SetEventAvailableNotification()
    {
        // The delay depends on GameInfo.EventAmount: 0 adds 12 hours, 1 adds 8 and 2 adds 4 to
        // NextEventSession, and other values add 12. Example: with EventAmount 1, NextEventSession
        // at 10:00 and now 14:00, the target is 18:00, so the notification fires in 14400 seconds.
        TimeSpan timeLeft = PlayerProgression.NextEventSession.AddHours(12) - System.DateTime.Now;

        switch (GameInfo.EventAmount)
        {
            case 0:
                timeLeft = PlayerProgression.NextEventSession.AddHours(12) - System.DateTime.Now;
                break;
            case 1:
                timeLeft = PlayerProgression.NextEventSession.AddHours(8) - System.DateTime.Now;
                break;
            case 2:
                timeLeft = PlayerProgression.NextEventSession.AddHours(4) - System.DateTime.Now;
                break;
            default:
                timeLeft = PlayerProgression.NextEventSession.AddHours(12) - System.DateTime.Now;
                break;
        }

        NotificationManager.Instance.CancelScheculedLocalNotification(1);
        // If the target time has already passed, the old notification is still cancelled but no
        // new one is scheduled.
        if (timeLeft.TotalSeconds >= 0)
        {
            NotificationManager.Instance.ScheculeLocalNotification(1, Bellaria.Localization.BellariaLanguageManager.GetText("Notification.Hey"), Bellaria.Localization.BellariaLanguageManager.GetText("Notification.Event"), (int)timeLeft.TotalSeconds);
        }
    }

    public void SetDeleteGameNotification()
    {
        NotificationManager.Instance.CancelScheculedLocalNotification(2);
        // Fires after 604800 seconds, which is seven days. Because Start cancels and reschedules
        // it on each launch, it only fires after a week without a launch.
        NotificationManager.Instance.ScheculeLocalNotification(2, Bellaria.Localization.BellariaLanguageManager.GetText("Notification.Hey"), Bellaria.Localization.BellariaLanguageManager.GetText("Notification.Uninstall"), 604800);
    }

    private void CalculateEventAmount()
    {
        // Hours since NextEventSession. The outer check needs more than four of them, so the
        // 4-to-8 band is the first that can match.
        TimeSpan tsNow = System.DateTime.Now - PlayerProgression.NextEventSession;

        if (System.DateTime.Now > GameManager.NextEventAvailable)
        {
            // Must give event

            if (tsNow.TotalHours >= 4 && tsNow.TotalHours < 8)
            {
                if (GameInfo.EventAmount <= 0)
                {
                    // In this band a value of 0 is unchanged; only negative values are raised to
                    // 0.
                    GameInfo.EventAmount = 0;
                }
            }
            else if (tsNow.TotalHours >= 8 && tsNow.TotalHours < 12)
            {
                if (GameInfo.EventAmount <= 1)
                {
                    GameInfo.EventAmount = 1;
                }
            }
            else if (tsNow.TotalHours >= 9)
            {
                if (GameInfo.EventAmount <= 2)
                {
                    GameInfo.EventAmount = 2;
                }
            }
        }
    }

    /// <summary>
    /// Converts a world x position into the distance shown to the player, measured from the start
    /// position offset by LevelStartingPositionX and scaled down by 10. Example: start 5, offset 20
    /// and current 125 give (125 - 25) / 10 = 10.
    /// </summary>
    public static float CalculateDistance(float startPosition, float currentPosition)
    {
        return (currentPosition - (startPosition + LevelStartingPositionX)) / 10.0f;
    }
}
