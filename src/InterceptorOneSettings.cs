/*
 * Sets fixed tuning values for a four-wheel-drive car in its constructor, pairing most limits as
 * min and max and giving both suspension angles 90.
 */
using UnityEngine;

public class InterceptorOneSettings : BaseCarSettings {

    public InterceptorOneSettings()
    {
		// Both torque limits are negative, and maxTorque has the larger magnitude: -15000 against
		// -4000.
		maxTorque = -15000.0f;
	    minTorque = -4000.0f;
		maxSpeed = 1110;
		minSpeed = 62;
		maxSpin = 130;
        minSpin = 65;
        maxSuspensionFrequency = 4.5f;
        minSuspensionFrequency = 2.5f;
        maxSuspensionDamp = 0.7f;
        minSuspensionDamp = 0.38f;
        suspensionFrontAngle = 90;
        suspensionRearAngle = 90;
		maxGrip = 0.14f;
	    minGrip = 0.14f;
		downforce = 20f;
        maxStabilizer = -40f;
	    minStabilizer = -30f;

        maxBodyGrip = 0.5f;
        minBodyGrip = 0.25f;
        bodyBounciness = 0.15f;

        clockwiseRotationMax = -1.6f;
        clockwiseRotationFactor = 1.0f;

        airResistanceMultiplier = 1.2f;


		// Car type and Stats
		centerOfMass = new Vector2(1.3f, -0.9f);
		toughnessForUI = 0.5f;
		carType = Enums.CarType.FourWheelDrive;
    }

}
