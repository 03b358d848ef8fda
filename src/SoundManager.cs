using UnityEngine;

/// <summary>
/// The player's sound settings, kept in PlayerPrefs between starts. Sound effects and music are on
/// and the Valinta player off until the player changes them.
/// </summary>
public static class SoundManager
{
    const string SFX_ENABLED = "SFX_ENABLED";
    const string MUSIC_ENABLED = "MUSIC_ENABLED";
    const string VALINTA_ENABLED = "VALINTA_ENABLED";

    static bool? _sfxEnabled;
    static bool? _musicEnabled;
    static bool? _valintaEnabled;

    public static bool SFXEnabled
    {
        get { return Get(SFX_ENABLED, ref _sfxEnabled, true); }
        set { Set(SFX_ENABLED, ref _sfxEnabled, value); }
    }

    public static bool MusicEnabled
    {
        get { return Get(MUSIC_ENABLED, ref _musicEnabled, true); }
        set { Set(MUSIC_ENABLED, ref _musicEnabled, value); }
    }

    public static bool ValintaEnabled
    {
        get { return Get(VALINTA_ENABLED, ref _valintaEnabled, false); }
        set { Set(VALINTA_ENABLED, ref _valintaEnabled, value); }
    }

    // Read from PlayerPrefs once, then cached; stored as 1 or 0.
    static bool Get(string key, ref bool? cache, bool defaultValue)
    {
        if (!cache.HasValue)
            cache = PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
        return cache.Value;
    }

    static void Set(string key, ref bool? cache, bool value)
    {
        cache = value;
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }
}
