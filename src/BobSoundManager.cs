/*
 * Each game sound event is routed to one handler: OnEnable subscribes the handlers to the static
 * events and OnDisable removes the same set. Short effects go through the PlayOneShot helpers,
 * which check SFXEnabled at the moment of the call. The engine, both screeches and the copter each
 * keep one FMOD instance in a field, started and stopped in place. Update polls the settings every
 * frame and drives the engine's parameters from the car's speed, using the values that
 * SelectEngineSound stored.
 */
using Bellaria.FMOD;
using FMOD.Studio;
using FMODUnity;
using UnityEngine;

/// <summary>
/// Plays the game's music and sound effects through FMOD. It listens to every sound event the game
/// raises, many of them raised without a null check, so it must be enabled before the first run.
/// Effects follow SoundManager.SFXEnabled and music SoundManager.MusicEnabled.
/// </summary>
public class BobSoundManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; if a second manager wakes, it overwrites the first.
    /// </summary>
    public static BobSoundManager instance;

    /// <summary>
    /// These are defaults only; values set in the Inspector take their place.
    /// </summary>
    [FMODUnity.EventRef] public string MenuMusic = "event:/Music/Menu";
    [FMODUnity.EventRef] public string GameMusic = "event:/Music/Game";
    [FMODUnity.EventRef] public string ExplodeSound = "event:/SFX/Explode";
    [FMODUnity.EventRef] public string CrashSound = "event:/SFX/Crash";
    [FMODUnity.EventRef] public string ScreechSound = "event:/SFX/Screech";
    [FMODUnity.EventRef] public string NPCScreechSound = "event:/SFX/NPCScreech";
    [FMODUnity.EventRef] public string CopterSound = "event:/SFX/Copter";
    [FMODUnity.EventRef] public string LandingBoostSound = "event:/SFX/LandingBoost";
    [FMODUnity.EventRef] public string ItemCollectSound = "event:/SFX/ItemCollect";
    [FMODUnity.EventRef] public string OpenBoxSound = "event:/SFX/OpenBox";
    [FMODUnity.EventRef] public string HornSound = "event:/SFX/Horn";
    [FMODUnity.EventRef] public string PlayerOvertakeSound = "event:/SFX/PlayerOvertake";
    [FMODUnity.EventRef] public string NpcOvertakeSound = "event:/SFX/NpcOvertake";
    [FMODUnity.EventRef] public string ShocksSound = "event:/SFX/Shocks";
    [FMODUnity.EventRef] public string FlipSound = "event:/SFX/Flip";
    [FMODUnity.EventRef] public string BeachBoothCrashSound = "event:/SFX/BeachBoothCrash";
    [FMODUnity.EventRef] public string SandCastleSound = "event:/SFX/SandCastle";

    /// <summary>
    /// Held across frames and handed by ref to Stop and PlayLoop, so those methods fill or clear
    /// the field itself.
    /// </summary>
    EventInstance music, engine, screech, npcScreech, copter;
    /// <summary>
    /// Lets ChangeMusic skip a restart when a new state maps to the same track, e.g. Menu then
    /// Settings both give MenuMusic.
    /// </summary>
    string musicPath;
    /// <summary>
    /// Set by TogglePause; Update keeps the engine paused while it is set, and PlayLoop refuses to
    /// start a loop.
    /// </summary>
    bool paused;
    /// <summary>
    /// Stored by SelectEngineSound and read by Update each frame; engineSpeed is the car speed at
    /// which each parameter reaches its maximum.
    /// </summary>
    float engineSpeed, minExhaustValue, maxExhaustValue, minExhaustVolume, maxExhaustVolume, engineMin, engineMax;

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        // Two different sources announce music changes, and both go to the same handler.
        GameInit.OnMusicChange += ChangeMusic;
        GameEvents.OnMusicChange += ChangeMusic;
        GameManager.OnPlayFX += PlayFX;
        Goalie.OnHitSound += PlaySound;
        NPCPlayerCollider.OnNPCScreech += PlayNPCScreech;
        // Three collision events share PlayCrash, and each passes the hit force.
        NPCPlayerCollider.OnNpcHit += PlayCrash;
        CarPartsBreaker.OnCarPart += PlayCrash;
        AiCarPartsBreaker.OnCarPart += PlayCrash;
        PacketButton.OnOpenSound += PlayOpenBox;
        Car.OnLandingBoost += PlayLandingBoost;
        CarBody.OnCarScreech += PlayScreech;
        CollectableBox.OnItemCollect += PlayItemCollect;
        ReusableNPCCart.OnHorny += PlayHorn;
        ReusableNPCCart.OnPlayerOvertake += PlayPlayerOvertake;
        ReusableNPCCart.OnNpcOvertake += PlayNpcOvertake;
        TireBreaker.OnShocksHit += PlayShocks;
        StatsCounter.OnFlip += PlayFlip;
        beachbooth.BeachBoothCrashSound += PlayBeachBoothCrash;
        particleSpawner.SandCastleSound += PlaySandCastle;
        BoosterHandler.OnCopter += PlayCopter;
    }

    void OnDisable()
    {
        // This must mirror OnEnable exactly, or a static event keeps calling this component after
        // it is disabled.
        GameInit.OnMusicChange -= ChangeMusic;
        GameEvents.OnMusicChange -= ChangeMusic;
        GameManager.OnPlayFX -= PlayFX;
        Goalie.OnHitSound -= PlaySound;
        NPCPlayerCollider.OnNPCScreech -= PlayNPCScreech;
        NPCPlayerCollider.OnNpcHit -= PlayCrash;
        CarPartsBreaker.OnCarPart -= PlayCrash;
        AiCarPartsBreaker.OnCarPart -= PlayCrash;
        PacketButton.OnOpenSound -= PlayOpenBox;
        Car.OnLandingBoost -= PlayLandingBoost;
        CarBody.OnCarScreech -= PlayScreech;
        CollectableBox.OnItemCollect -= PlayItemCollect;
        ReusableNPCCart.OnHorny -= PlayHorn;
        ReusableNPCCart.OnPlayerOvertake -= PlayPlayerOvertake;
        ReusableNPCCart.OnNpcOvertake -= PlayNpcOvertake;
        TireBreaker.OnShocksHit -= PlayShocks;
        StatsCounter.OnFlip -= PlayFlip;
        beachbooth.BeachBoothCrashSound -= PlayBeachBoothCrash;
        particleSpawner.SandCastleSound -= PlaySandCastle;
        BoosterHandler.OnCopter -= PlayCopter;
    }

    /// <summary>
    /// The game starts in the menu.
    /// </summary>
    void Start()
    {
        // musicPath is still null here, so the menu track is always created.
        ChangeMusic(Enums.UIState.Menu);
    }

    /// <summary>
    /// Follows the settings while playing, and drives the engine by the car's speed.
    /// </summary>
    void Update()
    {
        // Because this is polled rather than driven by an event, changing MusicEnabled in the
        // settings takes effect on the next frame.
        if (music != null)
            music.setPaused(!SoundManager.MusicEnabled);
        if (engine != null)
        {
            // Either a game pause or the effects setting silences the engine.
            engine.setPaused(paused || !SoundManager.SFXEnabled);
            // With engineSpeed 30 and a speed of 15, t is 0.5, so an RPM range of 1000 to 5000
            // gives 3000. Speeds above engineSpeed give t 1, and negative speeds give t 0.
            float t = Mathf.Clamp01(CarInfo.Speed / engineSpeed);
            engine.setParameterValue("RPM", Mathf.Lerp(engineMin, engineMax, t));
            engine.setParameterValue("Exhaust", Mathf.Lerp(minExhaustValue, maxExhaustValue, t));
            engine.setParameterValue("ExhaustVolume", Mathf.Lerp(minExhaustVolume, maxExhaustVolume, t));
        }
    }

    /// <summary>
    /// Called by each car as it starts: the engine sound of the new car replaces the last one, and
    /// runs while the level is on.
    /// </summary>
    public void SelectEngineSound(string path, float speed, float minExhaust, float maxExhaust, float minVolume, float maxVolume, float min, float max)
    {
        // The previous engine is cut and released first, so two engines never play together.
        Stop(ref engine);
        engineSpeed = speed;
        minExhaustValue = minExhaust;
        maxExhaustValue = maxExhaust;
        minExhaustVolume = minVolume;
        maxExhaustVolume = maxVolume;
        engineMin = min;
        engineMax = max;
        // If the level isn't running yet, the instance waits here until PlayFX(true) starts it.
        engine = RuntimeManager.CreateInstance(path);
        if (GameManager.LevelStarted)
            engine.start();
    }

    /// <summary>
    /// Pauses or resumes the effects that loop (engine, screeches, copter); music plays on.
    /// </summary>
    public void TogglePause(bool pause)
    {
        paused = pause;
        // Music is left out of the list, and one-shots are not tracked, so neither is paused.
        foreach (EventInstance loop in new[] { engine, screech, npcScreech, copter })
            if (loop != null)
                loop.setPaused(pause);
    }

    public void PlayExplode()
    {
        PlayOneShot(ExplodeSound);
    }

    void ChangeMusic(Enums.UIState uiState)
    {
        // Every state except Game uses the menu track.
        string path = uiState == Enums.UIState.Game ? GameMusic : MenuMusic;
        if (path == musicPath)
            return;
        Stop(ref music);
        musicPath = path;
        music = RuntimeManager.CreateInstance(path);
        // Pausing before start lets the track begin silent when music is off; Update then unpauses
        // it when the setting changes.
        music.setPaused(!SoundManager.MusicEnabled);
        music.start();
    }

    // The level's effects run in the Game state and stop in the menu.
    void PlayFX(bool play)
    {
        if (engine != null)
        {
            if (play)
                engine.start();
            else
                engine.stop(STOP_MODE.ALLOWFADEOUT);
        }
        // Stopping also fades out every loop. Starting again does not bring them back; each waits
        // for its own event.
        if (!play)
        {
            PlayScreech(false);
            PlayNPCScreech(false);
            PlayCopter(false);
        }
    }

    /// <summary>
    /// The raising object supplies its own BellariaSound, parameter name included.
    /// </summary>
    void PlaySound(BellariaSound sound, float soundParameter)
    {
        if (SoundManager.SFXEnabled)
            sound.PlayOneShot(soundParameter);
    }

    void PlayCrash(float force)
    {
        // The parameter name "force" has to match the parameter defined on the FMOD event.
        PlayOneShot(CrashSound, "force", force);
    }

    void PlayShocks(float force)
    {
        PlayOneShot(ShocksSound, "force", force);
    }

    void PlayScreech(bool play)
    {
        PlayLoop(ref screech, ScreechSound, play);
    }

    void PlayNPCScreech(bool play)
    {
        PlayLoop(ref npcScreech, NPCScreechSound, play);
    }

    void PlayCopter(bool play)
    {
        PlayLoop(ref copter, CopterSound, play);
    }

    void PlayOpenBox() { PlayOneShot(OpenBoxSound); }
    void PlayLandingBoost() { PlayOneShot(LandingBoostSound); }
    void PlayItemCollect() { PlayOneShot(ItemCollectSound); }
    void PlayHorn() { PlayOneShot(HornSound); }
    void PlayPlayerOvertake() { PlayOneShot(PlayerOvertakeSound); }
    void PlayNpcOvertake() { PlayOneShot(NpcOvertakeSound); }
    void PlayFlip() { PlayOneShot(FlipSound); }
    void PlayBeachBoothCrash() { PlayOneShot(BeachBoothCrashSound); }
    void PlaySandCastle() { PlayOneShot(SandCastleSound); }

    /// <summary>
    /// FMOD creates and releases the one-shot instance itself.
    /// </summary>
    void PlayOneShot(string path)
    {
        if (SoundManager.SFXEnabled)
            RuntimeManager.PlayOneShot(path);
    }

    void PlayOneShot(string path, string parameter, float value)
    {
        // startNow is false so that the sound plays only once, with the given value instead of 0.
        if (SoundManager.SFXEnabled)
            new BellariaSound(path, parameter, false).PlayOneShot(value);
    }

    // A looping effect keeps one instance, started and stopped as the event says.
    void PlayLoop(ref EventInstance loop, string path, bool play)
    {
        // If effects are off or the game is paused, a play request falls through to the else
        // branch and stops any running loop instead.
        if (play && SoundManager.SFXEnabled && !paused)
        {
            // The instance is created on first use and kept after a stop, so later plays reuse it.
            if (loop == null)
                loop = RuntimeManager.CreateInstance(path);
            loop.start();
        }
        else if (loop != null)
        {
            loop.stop(STOP_MODE.ALLOWFADEOUT);
        }
    }

    void Stop(ref EventInstance sound)
    {
        if (sound != null)
        {
            // Unlike the loops, this stop cuts the sound without a fade. Setting the field to null
            // afterwards tells the null checks in Update, TogglePause and ChangeMusic that the
            // sound is gone.
            sound.stop(STOP_MODE.IMMEDIATE);
            sound.release();
            sound = null;
        }
    }
}
