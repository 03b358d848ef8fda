/*
 * Builds a four-wheel-drive tuning set by assigning fixed values to inherited fields, with body
 * rigidbody grip and bounciness grouped apart from the wheel and suspension limits.
 */
using UnityEngine;

public class MonsterTruckOneSettings : BaseCarSettings {

    public MonsterTruckOneSettings()
    {
		maxTorque = -13000.0f;
	    minTorque = -5000.0f;
		maxSpeed = 1045;
		minSpeed = 100;
		maxSpin = 145;
        minSpin = 80;
        maxSuspensionFrequency = 4.3f;
        minSuspensionFrequency = 2.5f;
        maxSuspensionDamp = 0.4f;
        minSuspensionDamp = 0.3f;
		maxGrip = 0.2f;
	    minGrip = 0.2f;
        // Stabilizer limits are negative, and the max has the larger magnitude: -100 against -48.
        maxStabilizer = -100f;
	    minStabilizer = -48f;
        suspensionFrontAngle = 90f;
        suspensionRearAngle = 90f;

        // car body rigidbody settings
        maxBodyGrip = 0.6f;
        minBodyGrip = 0.25f;
        bodyBounciness = 0.3f;

		downforce = 18f;

        clockwiseRotationMax = -1.9f;
        clockwiseRotationFactor = 2.2f;

        airResistanceMultiplier = 1.3f;

		// Car type and Stats
		centerOfMass = new Vector2(2f, -1f);
		toughnessForUI = 0.6f;
		carType = Enums.CarType.FourWheelDrive;
    }

}
