/*
 * Base for every vehicle. Subclasses supply fixed data such as ID, availability, prefab and rpm
 * range, while this class keeps the saved progress in Level, PacketCount and Bought. Each of those
 * setters raises OnStatsUpdated whenever it accepts a value, including changes made by
 * PacketManager.UpdateProgression.
 */
using UnityEngine;

public abstract class Vehicle
{
    public delegate void StatsUpdatedEventHandler(Vehicle vehicle);

    public event StatsUpdatedEventHandler OnStatsUpdated;

    /// <summary>
    /// Load goes through the setters, so loading raises OnStatsUpdated up to three times when there
    /// are subscribers.
    /// </summary>
    public void Load(SerializableVehicle vehicle)
    {
        Level = vehicle.Level;
        PacketCount = vehicle.PacketCount;
        Bought = vehicle.Bought;
    }

    public abstract Enums.Vehicle GetID();
    public abstract bool Available { get; }

    public abstract int PacketsNeeded { get; }

    public abstract string PrefabName { get; }

    public abstract string Path { get; }

    public abstract BaseCarSettings CarSettings { get; }

    public abstract string LanguageKey { get; }

    public abstract string DescriptionLanguageKey { get; }

    public abstract float MinRpm { get; }

    public abstract float MaxRpm { get; }

    public abstract string Name { get; }

    private bool _bought = false;
    public bool Bought
    {
        get { return _bought; }
        set
        {
            // The event fires on every set, even when the value has not changed.
            _bought = value;
            if (OnStatsUpdated != null)
            {
                OnStatsUpdated(this);
            }
        }
    }

    private int _level = 0;
    public int Level
    {
        get { return _level; }
        set {
            // Level is capped at 98: a value of 99 or more is ignored and raises no event, so
            // Level++ at 98 leaves the level unchanged.
            if (value < 99)
            {
                _level = value;
                if (OnStatsUpdated != null)
                {
                    OnStatsUpdated(this);
                }
            }
        }
    }

    public int UILevel
    {
        // One-based display level: stored levels 0 to 98 are shown as 1 to 99.
        get { return Level + 1; }
    }

    private int _packetCount;
    public int PacketCount
    {
        get { return _packetCount; }
        set {
            _packetCount = value;
            if (OnStatsUpdated != null)
            {
                OnStatsUpdated(this);
            }
        }
    }

    public int TopSpeedUpgrades { get; set; }
    public int TireUpgrades { get; set; }
    public int SuspensionUpgrades { get; set; }
    public int SpinUpgrades { get; set; }

    public virtual float BounceForce
    {
        get
        {
            // Gravity scale times mass times 9, plus five times the downward speed of the
            // Rigidbody2D on Car.instance, which must exist. Example: scale 1, mass 2 and y
            // velocity -3 give 18 + 15 = 33.
            return Car.instance.GetComponent<Rigidbody2D>().gravityScale * Car.instance.GetComponent<Rigidbody2D>().mass * 9 + -Car.instance.transform.GetComponent<Rigidbody2D>().velocity.y * 5f;
        }
    }
}
