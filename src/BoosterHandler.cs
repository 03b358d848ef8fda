/*
 * Tracks timed power-ups for a vehicle through static multipliers and flags that other code reads,
 * while one scene instance owns the timers. Each pickup method changes a value, sets its flag and
 * schedules a named disabler through Invoke on that instance. A repeat pickup before expiry
 * removes the shown booster icon and cancels the pending disabler, so only the newest timer runs.
 * Disablers restore the value and tell the game UI to remove the icon, and flight also toggles the
 * propeller and raises OnCopter.
 */
using UnityEngine;

public class BoosterHandler : MonoBehaviour {
    /// <summary>
    /// Multipliers rest at 1, so code that multiplies by them is unchanged while no boost is
    /// active; damageReducer rests at 0.
    /// </summary>
    public static float speedBoost = 1f, glideBoost = 1f, downforceBoost = 1f,  landingBoost = 1f, levelTripMultiplier = 1f, damageReducer;
    public static bool boosterShortTerm, flyingShortTerm, immortalityShortTerm, speedBoostBool, glideBoostBool, downForceBoostBool, landingBoostBool;
    public static Enums.BoosterItems lastBooster;
    public static bool prizeMagnet;
    private CircleCollider2D prizeMagnetCollider;
    /// <summary>
    /// Holds only the amount from the latest DamageReducer call, and each disabler subtracts that
    /// amount.
    /// </summary>
    private static float damageToReduceConstant;

    /// <summary>
    /// Set in Awake; every static pickup method goes through it, so they need this component to
    /// have woken first.
    /// </summary>
    public static BoosterHandler instance;

    void Awake() {
        instance = this;
    }
    void Start() {
        prizeMagnetCollider = GetComponent<CircleCollider2D>();
        // The magnet stays off until the first increasePrizeMagnetRadius call.
        prizeMagnetCollider.enabled = false;
        // Puts listeners in the non-flying state at start.
        OnCopter(false);
    }


    public delegate void Copter(bool play);
    public static event Copter OnCopter;
    /// <summary>
    /// Repeat pickups compound the multiplier: two give 1.4 × 1.4 = 1.96. A repeat pickup restarts
    /// the timer; the multiplier goes back to 1 when it fires.
    /// </summary>
    public static void SpeedBoost(float time) {
        speedBoost *= 1.4f;
        if(speedBoostBool) {
            UIManagerGame.instance.disappearBooster(Enums.BoosterItems.SpeedBonus);
            // Invoke and CancelInvoke find methods by name string, so renaming a disabler must be
            // matched in these strings.
            instance.CancelInvoke("SpeedBoostDisabler");
        }
        speedBoostBool = true;
        instance.Invoke("SpeedBoostDisabler", time);
    }
    public void SpeedBoostDisabler() {
        speedBoost = 1f;
        speedBoostBool = false;
        UIManagerGame.instance.disappearBooster(Enums.BoosterItems.SpeedBonus);
    }


    public static void GlideBoost(float time) {
        // Compounds like speed: two pickups give 1.6 × 1.6 = 2.56 until the timer resets it to 1.
        glideBoost *= 1.6f;

        if (glideBoostBool) {
            UIManagerGame.instance.disappearBooster(Enums.BoosterItems.GlideBonus);
            instance.CancelInvoke("GlideBoostDisabler");
        }
        glideBoostBool = true;
        instance.Invoke("GlideBoostDisabler", time);
    }
    public void GlideBoostDisabler() {
        glideBoost = 1f;
        glideBoostBool = false;
        UIManagerGame.instance.disappearBooster(Enums.BoosterItems.GlideBonus);
    }


    public static void DownForceBoost(float time) {
        // Two pickups give 1.5 × 1.5 = 2.25.
        downforceBoost *= 1.5f;
        if (downForceBoostBool) {
            UIManagerGame.instance.disappearBooster(Enums.BoosterItems.Downforce);
            instance.CancelInvoke("DownForceBoostDisabler");
        }
        downForceBoostBool = true;
        instance.Invoke("DownForceBoostDisabler", time);
    }
    public void DownForceBoostDisabler() {
        downforceBoost = 1f;
        downForceBoostBool = false;
        UIManagerGame.instance.disappearBooster(Enums.BoosterItems.Downforce);
    }


    public static void LandingBoost(float time) {
        // Two pickups give 1.7 × 1.7 = 2.89.
        landingBoost *= 1.7f;
        if(landingBoostBool) {
            UIManagerGame.instance.disappearBooster(Enums.BoosterItems.LandingBoost);
            instance.CancelInvoke("LandingBoostDisabler");
        }
        landingBoostBool = true;
        instance.Invoke("LandingBoostDisabler", time);
    }
    public void LandingBoostDisabler() {
        landingBoost = 1f;
        landingBoostBool = false;
        UIManagerGame.instance.disappearBooster(Enums.BoosterItems.LandingBoost);
    }


    /// <summary>
    /// Unlike the multiplier boosts, this only sets a flag, shows the propeller and enables its
    /// collider, then raises OnCopter(true).
    /// </summary>
    public static void flyToMoon(float time) {
        if (flyingShortTerm) {
            UIManagerGame.instance.disappearBooster(Enums.BoosterItems.FlyingOneShot);
            instance.CancelInvoke("FlyDisabler");
        }

        flyingShortTerm = true;

        Car.instance.TogglePropellerAnimation(true);
        Propeller.instance.ToggleCollider(true);

        instance.Invoke("FlyDisabler", time);

        OnCopter(true);
    }
    public void FlyDisabler() {
        // Cancelling here means a direct call ends the flight with no timer left to fire later.
        instance.CancelInvoke("FlyDisabler");
        flyingShortTerm = false;

        Car.instance.TogglePropellerAnimation(false);
        Propeller.instance.ToggleCollider(false);

        UIManagerGame.instance.disappearBooster(Enums.BoosterItems.FlyingOneShot);

        OnCopter(false);
    }


    public static void Immortality(float time) {
        if (immortalityShortTerm) {
            UIManagerGame.instance.disappearBooster(Enums.BoosterItems.ImmortalityOneShot);
            instance.CancelInvoke("ImmortalityDisabler");
        }
        immortalityShortTerm = true;
        instance.Invoke("ImmortalityDisabler", time);
    }
    private void ImmortalityDisabler() {
        immortalityShortTerm = false;
        UIManagerGame.instance.disappearBooster(Enums.BoosterItems.ImmortalityOneShot);
    }


    public static void Booster(float time) {
        if (boosterShortTerm) {
            UIManagerGame.instance.disappearBooster(Enums.BoosterItems.BoosterOneShot);
            instance.CancelInvoke("BoosterDisabler");
        }

        // Hands the duration to GameEvents.UseStaticBoost; this method keeps only the flag and its
        // timer.
        GameEvents.instance.UseStaticBoost(time);

        boosterShortTerm = true;
        instance.Invoke("BoosterDisabler", time);
    }
    private void BoosterDisabler() {
        boosterShortTerm = false;
        UIManagerGame.instance.disappearBooster(Enums.BoosterItems.BoosterOneShot);
    }


    public static void increasePrizeMagnetRadius()
    {
        if (!instance.prizeMagnetCollider.enabled)
        {
            instance.prizeMagnetCollider.enabled = true;
            prizeMagnet = true;
        }

        // Each call grows the radius by 10%: 2 becomes 2.2, then 2.42; nothing in this class
        // shrinks it again.
        instance.prizeMagnetCollider.radius *= 1.1f;
    }

    public static void DamageReducer(float damageToReduce, float time) {
        // The check comes before adding, so the total can pass 15: at 12, adding 5 gives 17, and
        // later calls are then ignored. Each accepted call schedules its own disabler without
        // cancelling earlier ones.
        if (damageReducer < 15f) {
            damageReducer += damageToReduce;
            damageToReduceConstant = damageToReduce;

            instance.Invoke("DamageReducerDisabler", time);
        }
    }
    private void DamageReducerDisabler() {
        // Subtracts the latest stored amount, not necessarily the one this timer was scheduled
        // for.
        if (damageReducer > 0f) {
            damageReducer -= damageToReduceConstant;
        }

        UIManagerGame.instance.disappearBooster(Enums.BoosterItems.DamageReducer);
    }


    /// <summary>
    /// Static fields outlive this component, so without this reset the next instance would inherit
    /// active boosts and flags.
    /// </summary>
    private void OnDisable() {
        speedBoost = 1f;
        glideBoost = 1f;
        downforceBoost = 1f;
        landingBoost = 1f;
        levelTripMultiplier = 1f;
        damageReducer = 0f;
        boosterShortTerm = false;
        flyingShortTerm = false;
        immortalityShortTerm = false;
        prizeMagnet = false;

        speedBoostBool = false;
        glideBoostBool = false;
        downForceBoostBool = false;
        landingBoostBool = false;
    }
}
