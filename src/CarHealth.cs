/*
 * Keeps the car's health as an integer. UpdateHealth subtracts damage, refreshes the health text
 * and plays the hit animation. DoDie ends the run once, guarded by GameManager.IsDead. The Break
 * and Fix methods pass damage or repairs on to the breakable parts found under the car's root.
 */
using UnityEngine;

/// <summary>
/// The car's health. Hits lower it through UpdateHealth; at 0 the run ends through DoDie.
/// </summary>
public class CarHealth : MonoBehaviour
{
    private static CarHealth _instance;

    public static CarHealth instance
    {
        get
        {
            // Looked up lazily from the scene on first access when nothing has set it yet.
            if (_instance == null)
            {
                _instance = FindObjectOfType<CarHealth>();
            }
            return _instance;
        }
    }

    public int Health = 100;

    // Vehicle level / 99 in, damage reduction 0..1 out (CarPartsBreaker: 1 halves the damage).
    public AnimationCurve LevelDamageReducingCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);

    void Start()
    {
        // Passing 0 damage shows the starting health without a hit.
        UIManagerGame.instance.UpdateHealthText(Health, 0);
    }

    void Update()
    {
        // Health set to 0 directly (KillSwitch) ends the run as well.
        if (Health <= 0)
        {
            DoDie();
        }
    }

    public void UpdateHealth(int damage)
    {
        // After death, hits are ignored and health stays where it was.
        if (GameManager.IsDead)
        {
            return;
        }

        // Health is not clamped: 10 minus 25 gives -15, which ends the run. Negative damage raises
        // health.
        Health -= damage;
        UIManagerGame.instance.UpdateHealthText(Health, damage);
        AnimationManager.instance.PlayGetHit(damage);

        if (Health <= 0)
        {
            DoDie();
        }
    }

    public void DoDie()
    {
        if (GameManager.IsDead)
        {
            return;
        }

        // Set first, so the calls Update makes every frame while health is at or below 0 return
        // early.
        GameManager.IsDead = true;
        Car.instance.Direction = 0f;
        Car.instance.DisableMotors();
        GameEvents.instance.SlowmoDie();
        AnimationManager.instance.PlayGameOver();
        AnimationManager.instance.PlayCharacterCrying(true);
    }

    public void BreakVitalCarParts(float damage)
    {
        foreach (CarPartsBreaker part in transform.root.GetComponentsInChildren<CarPartsBreaker>())
        {
            // Only enabled vital parts take damage, whereas FixVitalCarParts also repairs disabled
            // ones.
            if (part.VitalPart && part.enabled)
            {
                part.ExternalDamageDealer(damage);
            }
        }
    }

    public void BreakWheels(float damage)
    {
        foreach (TireBreaker tire in transform.root.GetComponentsInChildren<TireBreaker>())
        {
            tire.ExternalDamageDealer(damage);
        }
    }

    public void FixVitalCarParts(int fix)
    {
        foreach (CarPartsBreaker part in transform.root.GetComponentsInChildren<CarPartsBreaker>())
        {
            if (part.VitalPart)
            {
                part.FixDealer(fix);
            }
        }
    }
}
