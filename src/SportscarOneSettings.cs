/*
 * Gives a four-wheel-drive car fixed tuning values in its constructor, setting each inherited
 * field once when the object is created.
 */
using UnityEngine;

public class SportscarOneSettings : BaseCarSettings {

    public SportscarOneSettings()
    {
		// Torque limits are negative, -16000 at max and -6000 at min, so max has the larger
		// magnitude.
		maxTorque = -16000.0f;
	    minTorque = -6000.0f;
		maxSpeed = 1390;
		minSpeed = 120;
		maxSpin = 145;
        minSpin = 65;
        maxSuspensionFrequency = 4.6f;
	    minSuspensionFrequency = 3.1f;
        maxSuspensionDamp = 0.9f;
        minSuspensionDamp = 0.55f;
	    suspensionFrontAngle = 90;
        suspensionRearAngle = 90;
		maxGrip = 0.1f;
	    minGrip = 0.1f;
	    maxStabilizer = -64f;
	    minStabilizer = -48f;

        maxBodyGrip = 0.5f;
        minBodyGrip = 0.25f;
        bodyBounciness = 0.15f;

		downforce = 25f;
		
        clockwiseRotationMax = -1.3f; 
        clockwiseRotationFactor = 1f; 

        airResistanceMultiplier = 1f;


		// Car type and Stats
		centerOfMass = new Vector2(1f, -1.9f);
		toughnessForUI = 0.4f;
		carType = Enums.CarType.FourWheelDrive;
    }

}
