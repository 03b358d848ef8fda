/*
 * Holds the player's progress in static state. Init builds default lists of vehicles, episodes and
 * customisation parts, then overlays any saved SerializablePlayerData onto them by matching IDs or
 * indexes, and fills in stats, timers and generated credentials. After Init, each
 * OnUpdateProgression event runs SaveProgression, which folds the last run's distance into the
 * selected episode's scores and then saves. The base lists read CharacterSettings.instance and
 * CustomizationManager.instance, so those must exist before Init runs. The Serializable classes at
 * the end are the plain field shapes the data is stored in.
 */
using System;
using System.Collections.Generic;
using Enums;
using UnityEngine;
using System.Linq;

public class PlayerProgression
{
    /// <summary>
    /// Becomes true only after every list, value and event hookup in Init is done.
    /// </summary>
    public static bool Initialized { get; private set; }


    #region Stats
    public static Stats Statsit { get; set; }
    #endregion
    #region Connection Data
    public static int PacketCount { get; set; }
    #endregion
    public static float LongJumpRecord { get; set; }
    public static bool NewPlayerTutorialPlayed { get; set; }
    public static bool PaymentLureDisplayed { get; set; }

    /// <summary>
    /// These are stored in the save as DateTime tick counts and rebuilt with new DateTime(ticks) in
    /// Init.
    /// </summary>
    public static DateTime LastPacketSession = DateTime.MinValue;
    public static DateTime LastEventSession = DateTime.MinValue;
    public static DateTime NextEventSession = DateTime.Now;

    public static string UserId { get; private set; }
    public static string UserPassword { get; private set; }

    public static List<Episode> Episodes { get; private set; }
    public static List<Vehicle> Vehicles { get; private set; }
    public static List<CharacterPart> CharacterParts { get; private set; }
    public static List<ColorPart> ColorParts { get; private set; }
    public static List<StickerPart> StickerParts { get; private set; }
    public static List<HubcapPart> HubcapParts { get; private set; }
    public static List<SpecialPart> SpecialParts { get; private set; }

    /// <summary>
    /// Always starts from freshly built base lists, so calling it again discards any in-memory
    /// changes before the save is applied.
    /// </summary>
    public static void Init(SerializablePlayerData data)
    {
        Vehicles = CreateBaseVehicles ();
        Episodes = CreateBaseEpisodes ();
        CharacterParts = CreateBaseCharacterParts ();
        ColorParts = CreateBaseColorParts();
        StickerParts = CreateBaseStickerParts();
        HubcapParts = CreateBaseHubcapParts();
        SpecialParts = CreateBaseSpecialParts ();

        PacketCount = 0;
        LastEventSession = DateTime.MinValue;
        NextEventSession = DateTime.Now;

        if (data != null)
        {
            // Saved times are tick counts, so a stored 0 comes back as DateTime.MinValue.
            LastPacketSession = new DateTime(data.LastPacketSession);
            LastEventSession = new DateTime(data.LastEventSession);
            NextEventSession = new DateTime(data.NextEventSession);

            if (data.Episodes != null)
            {
                foreach (var episode in data.Episodes)
                {
                    // A saved episode overwrites only its matching base entry. Base entries with
                    // no saved counterpart keep their default values.
                    Episodes.Where(x => x.Code == episode.EpisodeId).FirstOrDefault().Load(episode);
                }
            }
            if (data.Vehicles != null)
            {
                foreach (var vehicle in data.Vehicles)
                {
                    // Vehicles are matched by comparing GetID() with the saved VehicleId.
                    Vehicles.Where(x => x.GetID() == vehicle.VehicleId).FirstOrDefault().Load(vehicle);
                }
            }
            if (data.CharacterParts != null)
            {
                foreach (var characterPart in data.CharacterParts)
                {
                    // Character part indexes restart at 0 for each type, so both Index and type
                    // are needed to pick out a single entry.
                    CharacterParts.Where(x => x.Index == characterPart.Index && x.CharacterPartType == characterPart.CharacterPartType).FirstOrDefault().Load(characterPart);
                }
            }
            if (data.ColorParts != null)
            {
                foreach (var colorPart in data.ColorParts)
                {
                    // Each of these lists has one entry per index, so Index alone finds the match.
                    ColorParts.Where(x => x.Index == colorPart.Index).FirstOrDefault().Load (colorPart);
                }
            }
            if (data.StickerParts != null)
            {
                foreach (var stickerPart in data.StickerParts)
                {
                    StickerParts.Where(x => x.Index == stickerPart.Index).FirstOrDefault().Load (stickerPart);
                }
            }
            if (data.HubcapParts != null)
            {
                foreach (var hubcapPart in data.HubcapParts)
                {
                    HubcapParts.Where(x => x.Index == hubcapPart.Index).FirstOrDefault().Load (hubcapPart);
                }
            }
            if (data.SpecialParts != null)
            {
                foreach (var specialPart in data.SpecialParts)
                {
                    SpecialParts.Where(x => x.Index == specialPart.Index).FirstOrDefault().Load (specialPart);
                }
            }

            PacketCount = data.PacketCount;
            Statsit = data.Statsit;
            LongJumpRecord = data.LongJumpRecord;
            PaymentLureDisplayed = data.PaymentLureDisplayed;

            // Any recorded play time over 1 marks the tutorial as played even if the saved flag is
            // false. For example, OverallGametime 5 gives true, while at 0.5 the saved
            // TutorialPlayed decides.
            if (Statsit.OverallGametime > 1f)
            {
                NewPlayerTutorialPlayed = true;
            }
            else
            {
                NewPlayerTutorialPlayed = data.TutorialPlayed;
            }

            // Empty saved credentials leave the current static values untouched, and the checks
            // below generate new ones only if those are empty too.
            if (!string.IsNullOrEmpty(data.UserId))
            {
                UserId = data.UserId;
            }

            if (!string.IsNullOrEmpty(data.UserPassword))
            {
                UserPassword = data.UserPassword;
            }
        }
        else
        {
            // With no save, stats start fresh and the event-availability dates are set to
            // MinValue.
            Statsit = new Stats();
            GameManager.EventSessionAvailableDate = DateTime.MinValue;
            GameManager.NextEventAvailable = DateTime.MinValue;
            NextEventSession = DateTime.MinValue;
        }

        // Because these properties are static, an ID set by an earlier Init in the same session is
        // kept. A new GUID string is created only when none exists.
        if (string.IsNullOrEmpty(PlayerProgression.UserId))
        {
            PlayerProgression.UserId = Guid.NewGuid().ToString();
        }

        if (string.IsNullOrEmpty(PlayerProgression.UserPassword))
        {
            PlayerProgression.UserPassword = Guid.NewGuid().ToString();
        }

        // From here on, each OnUpdateProgression event saves the progress, once however often Init runs.
        GameEvents.OnUpdateProgression -= new GameEvents.UpdateProgressionEventHandler(SaveProgression);
        GameEvents.OnUpdateProgression += new GameEvents.UpdateProgressionEventHandler(SaveProgression);
        Initialized = true;
    }

    /// <summary>
    /// Saves a new SerializablePlayerData whose PaymentLureDisplayed is false; the static
    /// PaymentLureDisplayed property is not changed here.
    /// </summary>
    public static void ResetMonayLure()
    {
        SerializablePlayerData d = new SerializablePlayerData();
        d.PaymentLureDisplayed = false;
        BellariaUtils.SaveBOBPlayerData(d);
    }

    /// <summary>
    /// Rebuilds vehicles, episodes and character parts, then marks them bought or owned. Color,
    /// sticker and hubcap parts are also marked owned, but special parts are not touched. The
    /// color, sticker and hubcap lists are not rebuilt here, so Init must have created them first.
    /// </summary>
    public static void UnlockAll ()
    {
        SerializablePlayerData data = new SerializablePlayerData();

        Vehicles = CreateBaseVehicles ();
        Episodes = CreateBaseEpisodes ();
        CharacterParts = CreateBaseCharacterParts ();

        for (int i = 0; i < Vehicles.Count; i++)
        {
            Vehicles[i].Bought = true;
            Vehicles[i].PacketCount = Vehicles[i].PacketsNeeded;
            Vehicles[i].Level = 97;
        }

        for (int j = 0; j < Episodes.Count; j++)
        {
            Episodes[j].Bought = true;
            Episodes[j].PacketCount = Episodes[j].PacketsNeeded;
            Episodes[j].TotalScore = 50000;
            Episodes[j].BestScore = 10;
        }

        foreach (var cp in CharacterParts)
        {
            cp.Owned = true;
        }

        foreach (var cp in ColorParts)
        {
            cp.Owned = true;
        }

        foreach (var cp in StickerParts)
        {
            cp.Owned = true;
        }

        foreach (var cp in HubcapParts)
        {
            cp.Owned = true;
        }

        // Index 2 is set back to not owned after the loops, so these two lists need at least three
        // entries.
        ColorParts[2].Owned = false;
        StickerParts[2].Owned = false;

        PacketCount = 1000;
        BellariaUtils.SaveBOBPlayerData(data);
    }

    private static void SaveProgression()
    {
        // Scores are recorded only when no event is running, but the save below runs in both
        // cases.
        if (!GameInfo.EventGoingOn)
        {
            // The cast truncates, so a run of 123.9 metres is stored as a best score of 123.
            if (CarInfo.metersTravelled > GameInfo.SelectedEpisode.BestScore)
                GameInfo.SelectedEpisode.BestScore = (int)CarInfo.metersTravelled;
            // The total grows with every non-event run, using the distance with bonuses rather
            // than the raw distance.
            GameInfo.SelectedEpisode.TotalScore += (int)CarInfo.metersTravelledForEpisodeWithBonuses;
        }
        
        BellariaUtils.SaveBOBPlayerData(null);
    }

    #region Base Values
    /// <summary>
    /// Builds one fresh instance per vehicle type in a fixed order. Init's ID lookup and
    /// GetRandomVehicle both work against this list.
    /// </summary>
    public static List<Vehicle> CreateBaseVehicles()
    {
        List<Vehicle> vehicles = new List<Vehicle>();

        var interceptor = new InterceptorOneCar();
        vehicles.Add (interceptor);

        var monsterTruck = new MonsterTruckOneCar();
        vehicles.Add (monsterTruck);

        var sportscar = new SportscarOneCar();
        vehicles.Add (sportscar);

        var rallycar = new RallycarOneCar();
        vehicles.Add (rallycar);

        var beach = new BeachBuggyOneCar();
        vehicles.Add (beach);

        var triforce = new TriforceOneCar();
        vehicles.Add (triforce);

        return vehicles;
    }
    #endregion

    /// <summary>
    /// Builds fresh episode instances in a fixed order; Init matches saved entries to them by Code.
    /// </summary>
    public static List<Episode> CreateBaseEpisodes()
    {
        List<Episode> episodes = new List<Episode>();

        var city = new CityOne();
        episodes.Add (city);

        var canyon = new CanyonOne();
        episodes.Add (canyon);

        var winter = new WinterOne();
        episodes.Add (winter);

        var beach = new BeachOne();
        episodes.Add (beach);

        var suzhou = new SuzhouOne();
        episodes.Add (suzhou);

        var africa = new AfricaOne();
        episodes.Add (africa);

        return episodes;
    }


    #region Helper Methods
    // Returns a random episode from all the available episodes
    public static Episode GetRandomEpisode()
    {
        // Picks only from episodes whose Available is true. Random.Range with int bounds excludes
        // the upper bound, so the index runs from 0 to Count-1, and at least one available episode
        // is needed.
        List<Episode> episodes = Episodes.Where(x => x.Available).ToList();
        return episodes[UnityEngine.Random.Range(0, episodes.Count)];
    }
    // Returns a random veicle from all the available vehicles
    public static Vehicle GetRandomVehicle()
    {
        List<Vehicle> vehicles = Vehicles.Where(x => x.Available).ToList();
        var randomIndex = UnityEngine.Random.Range(0, vehicles.Count);
        // Besides returning the pick, this records its ID, cast to int, on
        // GameManager.instance.SecondaryVehicleIndex.
        GameManager.instance.SecondaryVehicleIndex = (int)vehicles[randomIndex].GetID();
        return vehicles[randomIndex];
    }

    // Returns a random HUBCAP part index
    public static int GetRandomHubcap()
    {
        // Returns the part's Index field, not its position in the filtered list. For example, if
        // the owned parts have indexes 0, 1, 2, 3 and 7 and r is 4, the result is 7.
        List<HubcapPart> parts = HubcapParts.Where(x => x.Owned).ToList();
        var r = UnityEngine.Random.Range(0, parts.Count);
        return parts[r].Index;
    }
    // Returns a random COLOR part index
    public static int GetRandomColor()
    {
        List<ColorPart> parts = ColorParts.Where(x => x.Owned).ToList();
        var r = UnityEngine.Random.Range(0, parts.Count);
        return parts[r].Index;
    }
    // Returns a random STICKER part index
    public static int GetRandomSticker()
    {
        List<StickerPart> parts = StickerParts.Where(x => x.Owned).ToList();
        var r = UnityEngine.Random.Range(0, parts.Count);
        return parts[r].Index;
    }
    #endregion

    #region Character Values
    /// <summary>
    /// Adds one part per sprite in each of the five CharacterSettings arrays, in the order hat,
    /// hair, face (from DecorationSprites), body and clothes. The index restarts at 0 for each
    /// type, and only index 0 of each type starts owned.
    /// </summary>
    private static List<CharacterPart> CreateBaseCharacterParts()
    {
        List<CharacterPart> parts = new List<CharacterPart>();

        for (int i = 0; i < CharacterSettings.instance.HatSprites.Length; i++)
        {
            parts.Add(new CharacterPart() { CharacterPartType = CharacterPartType.Hat, Index = i, Owned = (i == 0) ? true : false });
        }
        for (int i = 0; i < CharacterSettings.instance.HairSprites.Length; i++)
        {
            parts.Add(new CharacterPart() { CharacterPartType = CharacterPartType.Hair, Index = i, Owned = (i == 0) ? true : false });
        }
        for (int i = 0; i < CharacterSettings.instance.DecorationSprites.Length; i++)
        {
            parts.Add(new CharacterPart() { CharacterPartType = CharacterPartType.Face, Index = i, Owned = (i == 0) ? true : false });
        }
        for (int i = 0; i < CharacterSettings.instance.BodySprites.Length; i++)
        {
            parts.Add(new CharacterPart() { CharacterPartType = CharacterPartType.Body, Index = i, Owned = (i == 0) ? true : false });
        }
        for (int i = 0; i < CharacterSettings.instance.ClothesSprites.Length; i++)
        {
            parts.Add(new CharacterPart() { CharacterPartType = CharacterPartType.Clothes, Index = i, Owned = (i == 0) ? true : false });
        }

        return parts;
    }
    #endregion

    //COLOR PARTS
    #region Color Values
    private static List<ColorPart> CreateBaseColorParts()
    {
        // One color part per entry in MyColors; indexes 0 to 3 start owned.
        List<ColorPart> parts = new List<ColorPart>();

        for (int i = 0; i < CustomizationManager.instance.MyColors.Count; i++)
        {
            parts.Add(new ColorPart()
            {
                Index = i,
                Owned = (i <= 3) ? true : false
            });
        }

        return parts;
    }
    #endregion

    //STICKER PARTS
    #region Sticker Values
    private static List<StickerPart> CreateBaseStickerParts()
    {
        // One sticker part per entry in Stickers, with the same rule that indexes 0 to 3 start
        // owned.
        List<StickerPart> parts = new List<StickerPart>();

        for (int i = 0; i < CustomizationManager.instance.Stickers.Count; i++)
        {
            parts.Add(new StickerPart()
            {
                Index = i,
                Owned = (i <= 3) ? true : false
            });
        }

        return parts;
    }
    #endregion

    //HUBCAP PARTS
    #region Hubcap Values
    private static List<HubcapPart> CreateBaseHubcapParts()
    {
        List<HubcapPart> parts = new List<HubcapPart>();

        for (int i = 0; i < CustomizationManager.instance.HubCaps.Count; i++)
        {
            parts.Add(new HubcapPart()
            {
                Index = i,
                Owned = (i <= 3) ? true : false
            });
        }

        return parts;
    }
    #endregion

    //SPECIAL PARTS
    #region Special Values
    private static List<SpecialPart> CreateBaseSpecialParts()
    {
        List<SpecialPart> parts = new List<SpecialPart>();

        // One special part per entry in CustomizationManager's MyColors list; indexes 0 to 3 start
        // owned.
        for (int i = 0; i < CustomizationManager.instance.MyColors.Count; i++)
        {
            parts.Add(new SpecialPart()
            {
                Index = i,
                Owned = (i <= 3) ? true : false
            });
        }

        return parts;
    }
    #endregion
}

/// <summary>
/// Flat save shape read by Init. The constructor creates every list, so a new instance has empty
/// lists rather than nulls. The session fields hold DateTime tick counts.
/// </summary>
[System.Serializable]
public class SerializablePlayerData
{
    public string UserId;
    public string UserPassword;
    public List<SerializableVehicle> Vehicles;
    public List<SerializableEpisode> Episodes;
    public List<SerializableCharacterPart> CharacterParts;
    public List<SerializableColorPart> ColorParts;
    public List<SerializableStickerPart> StickerParts;
    public List<SerializableHubcapPart> HubcapParts;
    public List<SerializableSpecialPart> SpecialParts;
    public Stats Statsit;
    public int PacketCount;
    public long LastPacketSession;
    public long LastEventSession;
    public long NextEventSession;
    public float LongJumpRecord;
    public bool TutorialPlayed;
    public bool PaymentLureDisplayed;

    public SerializablePlayerData()
    {
        Vehicles = new List<SerializableVehicle>();
        Episodes = new List<SerializableEpisode>();
        CharacterParts = new List<SerializableCharacterPart>();
        ColorParts = new List<SerializableColorPart>();
        StickerParts = new List<SerializableStickerPart>();
        HubcapParts = new List<SerializableHubcapPart>();
        SpecialParts = new List<SerializableSpecialPart>();
    }
}

[System.Serializable]
public class SerializableVehicle
{
    public Enums.Vehicle VehicleId;
    public int Level;
    public int PacketCount;
    public bool Bought;
}

[System.Serializable]
public class SerializableEpisode
{
    public Enums.Episode EpisodeId;
    public int BestScore;
    public int TotalScore;
    public int PacketCount;
    public bool Bought;
}

[System.Serializable]
public class SerializableCheckpoint
{
    public int Index;
    public bool Unlocked;
    public float BestTime;
    public int ObjectivesCompleted;
}

/// <summary>
/// Index together with CharacterPartType identifies a character part, matching the lookup in Init.
/// </summary>
[System.Serializable]
public class SerializableCharacterPart
{
    public int Index;
    public Enums.CharacterPartType CharacterPartType;
    public bool Owned;
}

[System.Serializable]
public class SerializableColorPart
{
    public int Index;
    public bool Owned;
}

[System.Serializable]
public class SerializableStickerPart
{
    public int Index;
    public bool Owned;
}

[System.Serializable]
public class SerializableHubcapPart
{
    public int Index;
    public bool Owned;
}

[System.Serializable]
public class SerializableSpecialPart
{
    public int Index;
    public bool Owned;
}

[System.Serializable]
public class SerializablePacket
{
    public Enums.PacketType PacketType;
    public Enums.CarPacketType CarPacketType;
}
