/*
 * Builds a rear-wheel-drive tuning set in its constructor, assigning each inherited value once;
 * the front suspension angle is 115 while the rear stays at 90.
 */
using UnityEngine;

public class TriforceOneSettings : BaseCarSettings {

    public TriforceOneSettings()
    {
		maxTorque = -17000.0f;
	    minTorque = -5000.0f;
		maxSpeed = 1140;
		minSpeed = 200;
		maxSpin = 170;
        minSpin = 100;
        maxSuspensionFrequency = 3.8f;
	    minSuspensionFrequency = 3f;
        maxSuspensionDamp = 0.9f;
        minSuspensionDamp = 0.4f;
        suspensionFrontAngle = 115;
        suspensionRearAngle = 90;
		// Grip min and max are equal, fixing grip at 0.3.
		maxGrip = 0.3f;
	    minGrip = 0.3f;
        // Stabilizer limits are negative, with the max larger in magnitude: -100 against -48.
        maxStabilizer = -100f;
	    minStabilizer = -48f;

        // car body rigidbody settings
        maxBodyGrip = 0.6f;
        minBodyGrip = 0.25f;
        bodyBounciness = 0.9f;

		downforce = 10f;

        clockwiseRotationMax = -1.9f;
        clockwiseRotationFactor = 2.2f;

		airResistanceMultiplier = 1.7f;

		// Car type and Stats
		centerOfMass = new Vector2(1.5f, -0.5f);
		toughnessForUI = 0.6f;
		carType = Enums.CarType.RearWheelDrive;
    }

}
