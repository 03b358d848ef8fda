// The game's enums. Where a value is cast to an index or drawn by position, its order follows that use.
namespace Enums
{
    // The game opens in the menu, so Menu is the default value (UIManagerGame.Update runs the menu's gift clock in it).
    public enum UIState { Menu, MainMenu, Game, Pause, Settings }

    // Index into PlayerProgression.Vehicles (CreateBaseVehicles order).
    public enum Vehicle { First, Second, Third, Fourth, Fifth, Sixth }

    // Index into PlayerProgression.Episodes (CreateBaseEpisodes order); City is the checkpoint episode, CandyOne has no entry.
    public enum Episode { CityOne, CanyonOne, WinterOne, BeachOne, SuzhouOne, AfricaOne, City, CandyOne }

    public enum CarType { RearWheelDrive, FourWheelDrive, SixWheelDrive }

    // PacketManager weighs by position: 0 character part, 1 car, 2 episode.
    public enum PacketType { Character, Car, Episode }

    public enum CarPacketType { CarKey, CarUpdate }

    // CreateBaseCharacterParts order.
    public enum CharacterPartType { Hat, Hair, Face, Body, Clothes }

    // CustomizationPacketManager weighs by position: 0.4, 0.3, 0.2.
    public enum CustomizationPacketType { Color, Sticker, Hubcap }

    public enum BoosterItems { SpeedBonus, GlideBonus, Downforce, LandingBoost, BoosterOneShot, FlyingOneShot, PrizePicker, LevelTripBonus, DamageReducer, ImmortalityOneShot }

    public enum Feedback { Giftbox, Repair, Medkit, Attention, NewHighScore, Boost, Achievement }

    public enum InAppPurchase { BuyChest, SupportDevs, ResetTimer, DoubleBoxes, Dashboard, CharacterParts, ComeBackChest }

    public enum SelectedScrollMenu { None, Episode, Vehicle, CarColor, CarSticker, CarHubcap }

    // Names of the project's sorting layers (SpriteLayerSetter sets sortingLayerName by name).
    public enum SpriteLayer { Default, FrontOfStuff }

    // Index into UIManagerGame.Flags.
    public enum LanguageFlags { British, Finnish, Russian, German, Japanese, Korean, Chinese }

    public enum ClockFormat { Casual }
}

public enum AchieventType { Drive10000Meters, Fly5000Meters, Open100Boxes, Canyon, Winter, Beach, Suzhou, Africa, Monster, Thunder, Rally, Buggy, Triforce }

// HighScoreDTO.Type, sent as a number: 0 all scores of the episode, 1 those of the last week.
public enum QueryType { AllTime, Weekly }

namespace OnlineHighScoresSystem
{
    public enum PropertyTypes { String, Int, Float, Bool }
}

namespace Bellaria.Backend
{
    // The HTTP status the server reports in an error body.
    public enum StatusCode { OK = 200, BadRequest = 400, Unauthorized = 401, Forbidden = 403, NotFound = 404, InternalServerError = 500 }

    public enum ServerErrorType { MISC }
}
