/*
 * Fills the inherited car tuning fields with fixed values for a rear-wheel-drive vehicle when it
 * is constructed. Most values are min/max limit pairs, with single values for suspension angles,
 * bounciness, downforce and air resistance.
 */
using UnityEngine;

public class BeachBuggyOneSettings : BaseCarSettings {

    public BeachBuggyOneSettings()
    {
		maxTorque = -16000.0f;
	    minTorque = -5000.0f;
		maxSpeed = 1150;
		minSpeed = 62;
		maxSpin = 145;
        minSpin = 65;
        maxSuspensionFrequency = 3.8f;
        minSuspensionFrequency = 2.5f;
        maxSuspensionDamp = 0.5f;
        minSuspensionDamp = 0.1f;
        suspensionFrontAngle = 105;
        suspensionRearAngle = 90;
		// Grip has equal min and max, so it is a single value here.
		maxGrip = 0.13f;
	    minGrip = 0.13f;
        maxStabilizer = -40f;
	    minStabilizer = -30f;
	    downforce = 20f;

        maxBodyGrip = 0.5f;
        minBodyGrip = 0.25f;
        bodyBounciness = 0.2f;

        clockwiseRotationMax = -1.8f;
        clockwiseRotationFactor = 1.2f;

        airResistanceMultiplier = 1.2f;

		// Car type and Stats
		centerOfMass = new Vector2(-0.3f, -0.9f);
		toughnessForUI = 0.6f;
		carType = Enums.CarType.RearWheelDrive;
    }
}
