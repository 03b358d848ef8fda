/*
 * Holds a car's tuning ranges and turns a vehicle's upgrade counts into the values written into a
 * Car.CarSettings. GetSettings is the entry point. It copies fixed values straight across and asks
 * private helpers for the upgradable ones. Each helper blends between a min and a max field using
 * an upgrade count divided by 7. Any field left unassigned keeps its default of zero, and that
 * zero flows into the settings unchanged.
 */
using UnityEngine;

public class BaseCarSettings {
    protected Vector2 centerOfMass = Vector2.zero;
    protected float maxTorque;
    protected float minTorque;
    protected float currentTorque;
    protected float upgradeTorque;
    
    protected float maxSpeed;
    protected float minSpeed;
    protected float currentSpeed;
    protected float upgradeSpeed;
    
    protected float maxSpin;
    protected float minSpin;
    protected float currentSpin;
    protected float upgradeSpin;

    protected float maxSuspensionFrequency;
    protected float minSuspensionFrequency;
    protected float currentSuspensionFrequency;
    protected float upgradeSuspensionFrequency;

    protected float suspensionFrontAngle;
    protected float suspensionRearAngle;
    
    protected float maxSuspensionDamp;
    protected float minSuspensionDamp;
    protected float currentSuspensionDamp;
    protected float upgradeSuspensionDamp;

    protected float maxGrip;
    protected float minGrip;
    protected float currentGrip;
    protected float upgradeGrip;

    protected float downforce;
    protected float maxDownforce;
    protected float minDownforce;
    protected float currentDownforce;
    protected float upgradeDownforce;

    protected float maxStabilizer;
    protected float minStabilizer;

    protected float maxBodyGrip;
    protected float minBodyGrip;

    protected float bodyBounciness;

    protected float clockwiseRotationMax;
    protected float clockwiseRotationFactor;
    protected float counterclockwiseRotationFactor;

    public float airResistanceMultiplier;
    public float toughnessForUI;

    protected Enums.CarType carType;

    /// <summary>
    /// Fills settings in place. maxTorque, maxSpeed and maxSpin go out as raw ceilings next to the
    /// interpolated values. Downforce uses the fixed downforce field, not a min/max blend.
    /// </summary>
    public void GetSettings(ref Car.CarSettings settings, Vehicle vehicle)
    {
        settings.maxTorque = maxTorque;
        settings.maxSpeed = maxSpeed;
        settings.maxSpin = maxSpin;
        
        settings.torque = GetTorque(vehicle);
        settings.speedMultiplier = GetSpeed(vehicle);
        settings.spinMultiplier = GetSpin(vehicle);
        settings.suspensionFrequency = GetSuspensionFrequency(vehicle);
        settings.frontSuspensionAngle = suspensionFrontAngle;
        settings.rearSuspensionAngle = suspensionRearAngle;
        settings.suspensionDamp = GetSuspensionDamp(vehicle);
        settings.tire = GetGrip(vehicle);
        settings.stabilizer = GetStabilizer(vehicle);
        settings.bodyGrip = GetBodyGrip(vehicle);
        settings.downforce = downforce;

        settings.bodyBounciness = bodyBounciness;

        settings.centerOfMass = centerOfMass;

        settings.carType = carType;
        
        settings.clockwiseRotationMax = clockwiseRotationMax;
        settings.clockwiseRotationFactor = clockwiseRotationFactor;
        settings.counterClockwiseRotationFactor = counterclockwiseRotationFactor;
    }

    private float GetTorque(Vehicle vehicle)
    {
        // Dividing the upgrade count by 7 gives the blend factor, and Mathf.Lerp clamps it to
        // 0..1. So 0 upgrades gives minTorque, 7 or more gives maxTorque, and 3 lands about 43% of
        // the way between them. Only torque and speed also keep their result in a current field.
        currentTorque =  Mathf.Lerp(minTorque, maxTorque, vehicle.TopSpeedUpgrades / 7f);
        return currentTorque;
    }
    
    private float GetSpeed(Vehicle vehicle)
    {
        // Speed reads the same TopSpeedUpgrades count as torque, so the two rise together once the
        // tutorial has been played.
        if (PlayerProgression.NewPlayerTutorialPlayed)
        {
            currentSpeed =  Mathf.Lerp(minSpeed, maxSpeed, vehicle.TopSpeedUpgrades / 7f);

        }
        else
        {
            // Top-speed upgrades are ignored here. Mathf.Lerp clamps the factor 3 to 1, so the
            // result is always maxSpeed / 2; for example, maxSpeed 40 gives 20 whatever minSpeed
            // is.
            currentSpeed =  Mathf.Lerp(minSpeed, maxSpeed / 2, 3);
        }

        return currentSpeed;
    }
    
    private float GetSpin(Vehicle vehicle)
    {
        float spin = Mathf.Lerp(minSpin, maxSpin, vehicle.SpinUpgrades / 7f);
        return spin;
    }

    private float GetSuspensionFrequency(Vehicle vehicle)
    {
        // Suspension frequency and damping share the SuspensionUpgrades factor, so one upgrade
        // moves both by the same fraction of their ranges.
        float suspensionFrequency = Mathf.Lerp(minSuspensionFrequency, maxSuspensionFrequency, vehicle.SuspensionUpgrades / 7f);
        return suspensionFrequency;
    }

    private float GetSuspensionDamp(Vehicle vehicle)
    {
        float suspensionDamp = Mathf.Lerp(minSuspensionDamp, maxSuspensionDamp, vehicle.SuspensionUpgrades / 7f);
        return suspensionDamp;
    }

    private float GetGrip(Vehicle vehicle)
    {
        float grip = Mathf.Lerp(minGrip, maxGrip, vehicle.TireUpgrades / 7f);
        return grip;
    }

    private float GetStabilizer(Vehicle vehicle)
    {
        // The stabilizer follows spin upgrades rather than a track of its own.
        float stabilizer = Mathf.Lerp(minStabilizer, maxStabilizer, vehicle.SpinUpgrades / 7f);
        return stabilizer;
    }

    private float GetBodyGrip(Vehicle vehicle)
    {
        // The arguments run from max to min, so body grip falls as suspension upgrades rise: 0
        // upgrades gives maxBodyGrip and 7 gives minBodyGrip.
        float bodyGrip = Mathf.Lerp(maxBodyGrip, minBodyGrip, vehicle.SuspensionUpgrades / 7f);
        return bodyGrip;
    }
}
