using System;
using System.Linq;
using Bellaria.Localization;
using Newtonsoft.Json;
using SmartLocalization;
using UnityEngine;

/// <summary>
/// Game-wide helpers: the saved game, vehicles by ID, nicknames, clock texts, the language choice and
/// the count of what is left to unlock.
/// </summary>
public static class BellariaUtils
{
    const string PLAYER_DATA = "BOB_PLAYER_DATA";

    static bool initPending;

    /// <summary>
    /// Loads the saved game, or starts a new one when there is none. The base lists are built from
    /// CharacterSettings and CustomizationManager, so when either is not awake yet, their Awake
    /// finishes the job. On a first start the language is chosen first (the device's, else English),
    /// so the language selector always finds one stored to return to.
    /// </summary>
    public static void InitBOBGame()
    {
        if (GetLanguageString() == string.Empty)
            Translatable.Init();
        initPending = true;
        InitWhenReady();
    }

    public static void InitWhenReady()
    {
        if (!initPending || CharacterSettings.instance == null || CustomizationManager.instance == null)
            return;
        initPending = false;
        string json = PlayerPrefs.GetString(PLAYER_DATA, string.Empty);
        PlayerProgression.Init(json == string.Empty ? null : JsonConvert.DeserializeObject<SerializablePlayerData>(json));
    }

    /// <summary>
    /// Saves the live PlayerProgression; the save is always built from it, so a passed object's
    /// fields are not read.
    /// </summary>
    public static void SaveBOBPlayerData(SerializablePlayerData d = null)
    {
        if (!PlayerProgression.Initialized)
            return;

        d = new SerializablePlayerData
        {
            UserId = PlayerProgression.UserId,
            UserPassword = PlayerProgression.UserPassword,
            Statsit = PlayerProgression.Statsit,
            PacketCount = PlayerProgression.PacketCount,
            LastPacketSession = PlayerProgression.LastPacketSession.Ticks,
            LastEventSession = PlayerProgression.LastEventSession.Ticks,
            NextEventSession = PlayerProgression.NextEventSession.Ticks,
            LongJumpRecord = PlayerProgression.LongJumpRecord,
            TutorialPlayed = PlayerProgression.NewPlayerTutorialPlayed,
            PaymentLureDisplayed = PlayerProgression.PaymentLureDisplayed
        };
        d.Vehicles = PlayerProgression.Vehicles.Select(x => new SerializableVehicle { VehicleId = x.GetID(), Level = x.Level, PacketCount = x.PacketCount, Bought = x.Bought }).ToList();
        d.Episodes = PlayerProgression.Episodes.Select(x => new SerializableEpisode { EpisodeId = x.Code, BestScore = x.BestScore, TotalScore = x.TotalScore, PacketCount = x.PacketCount, Bought = x.Bought }).ToList();
        d.CharacterParts = PlayerProgression.CharacterParts.Select(x => new SerializableCharacterPart { Index = x.Index, CharacterPartType = x.CharacterPartType, Owned = x.Owned }).ToList();
        d.ColorParts = PlayerProgression.ColorParts.Select(x => new SerializableColorPart { Index = x.Index, Owned = x.Owned }).ToList();
        d.StickerParts = PlayerProgression.StickerParts.Select(x => new SerializableStickerPart { Index = x.Index, Owned = x.Owned }).ToList();
        d.HubcapParts = PlayerProgression.HubcapParts.Select(x => new SerializableHubcapPart { Index = x.Index, Owned = x.Owned }).ToList();
        d.SpecialParts = PlayerProgression.SpecialParts.Select(x => new SerializableSpecialPart { Index = x.Index, Owned = x.Owned }).ToList();

        PlayerPrefs.SetString(PLAYER_DATA, JsonConvert.SerializeObject(d));
        PlayerPrefs.Save();
    }

    /// <summary>
    /// A new vehicle object with default state, of the class that has this ID.
    /// </summary>
    public static Vehicle CreateVehicle(Enums.Vehicle id)
    {
        return PlayerProgression.CreateBaseVehicles().First(x => x.GetID() == id);
    }

    /// <summary>
    /// A first nickname such as "Player4271".
    /// </summary>
    public static string GenerateNickName()
    {
        return "Player" + UnityEngine.Random.Range(1000, 10000);
    }

    /// <summary>
    /// Seconds as a clock text; Casual gives hours and minutes, e.g. 3725 s gives "1 h 02 min".
    /// </summary>
    public static string GetClockFormat(float seconds, Enums.ClockFormat format)
    {
        TimeSpan time = TimeSpan.FromSeconds(seconds);
        return string.Format("{0} h {1:D2} min", (int)time.TotalHours, time.Minutes);
    }

    /// <summary>
    /// The chosen language code, or an empty string before any choice.
    /// </summary>
    public static string GetLanguageString()
    {
        return PlayerPrefs.GetString(BellariaLanguageManager.CURRENT_LANGUAGE, string.Empty);
    }

    public static bool IsLanguageSupported(string languageCode)
    {
        return LanguageManager.Instance.IsLanguageSupported(languageCode);
    }

    /// <summary>
    /// Loads the language and stores it as the choice.
    /// </summary>
    public static void SetLanguage(string languageCode)
    {
        BellariaLanguageManager.ChangeLanguage(languageCode);
    }

    /// <summary>
    /// What a gift box can still unlock: the keys missing from locked vehicles and episodes, and
    /// the character parts not owned. Fills the owned and total counts of Statsit.
    /// </summary>
    public static int HowManyItemsThereAreLeftToUnlock()
    {
        Stats s = PlayerProgression.Statsit;
        s.TotalVehiclesPartsCount = PlayerProgression.Vehicles.Sum(x => x.PacketsNeeded);
        s.OwnedVehiclesPartsCount = PlayerProgression.Vehicles.Sum(x => x.Available ? x.PacketsNeeded : Mathf.Min(x.PacketCount, x.PacketsNeeded));
        s.TotalEpisodesPartsCount = PlayerProgression.Episodes.Sum(x => x.PacketsNeeded);
        s.OwnedEpisodesPartsCount = PlayerProgression.Episodes.Sum(x => x.Available ? x.PacketsNeeded : Mathf.Min(x.PacketCount, x.PacketsNeeded));
        s.TotalCharacterPartsCount = PlayerProgression.CharacterParts.Count;
        s.OwnedCharacterPartsCount = PlayerProgression.CharacterParts.Count(x => x.Owned);
        s.TotalTotalCount = s.TotalVehiclesPartsCount + s.TotalEpisodesPartsCount + s.TotalCharacterPartsCount;
        s.OwnedTotalCount = s.OwnedVehiclesPartsCount + s.OwnedEpisodesPartsCount + s.OwnedCharacterPartsCount;
        HowManyCustomizationItemsThereAreLeftToUnlock();
        return s.TotalTotalCount - s.OwnedTotalCount;
    }

    /// <summary>
    /// The colours, stickers and hubcaps not owned, which event boxes give.
    /// </summary>
    public static int HowManyCustomizationItemsThereAreLeftToUnlock()
    {
        Stats s = PlayerProgression.Statsit;
        s.TotalCustomizationItems = PlayerProgression.ColorParts.Count + PlayerProgression.StickerParts.Count + PlayerProgression.HubcapParts.Count;
        s.OwnedCustomizationItems = PlayerProgression.ColorParts.Count(x => x.Owned) + PlayerProgression.StickerParts.Count(x => x.Owned) + PlayerProgression.HubcapParts.Count(x => x.Owned);
        return s.TotalCustomizationItems - s.OwnedCustomizationItems;
    }

    public static bool IsThereAnyThingLeftToUnlock()
    {
        return HowManyItemsThereAreLeftToUnlock() > 0;
    }
}
