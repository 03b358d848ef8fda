/*
 * Assigns a four-wheel-drive car's tuning in its constructor. Torque, speed, spin, suspension,
 * grip and stabilizer come as min/max pairs, alongside downforce, rotation, air resistance, centre
 * of mass and a UI toughness figure.
 */
using UnityEngine;

public class RallycarOneSettings : BaseCarSettings {

    public RallycarOneSettings()
    {
	    maxTorque = -15000.0f;
	    minTorque = -4000.0f;
		maxSpeed = 1340;
        minSpeed = 62;
        maxSpin = 145;
        minSpin = 65;
        maxSuspensionFrequency = 4.5f;
        minSuspensionFrequency = 2.5f;
        maxSuspensionDamp = 0.8f;
        minSuspensionDamp = 0.38f;
        suspensionFrontAngle = 90;
        suspensionRearAngle = 90;
		// Grip min and max are both 0.15, so grip has no range to span.
		maxGrip = 0.15f;
	    minGrip = 0.15f;
	    maxStabilizer = -64f;
	    minStabilizer = -48f;

        maxBodyGrip = 0.5f;
        minBodyGrip = 0.25f;
        bodyBounciness = 0.2f;
		
	    downforce = 22f;
		
        clockwiseRotationMax = -2.1f; 
        clockwiseRotationFactor = 1.4f;

        airResistanceMultiplier = 1.1f;

		// Car type and Stats
		centerOfMass = new Vector2(-0.5f, -1f);
		toughnessForUI = 0.7f;
		carType = Enums.CarType.FourWheelDrive;
    }

}
