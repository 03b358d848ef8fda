using UnityEngine;
using System.Collections.Generic;

public class CarInfo : MonoBehaviour {

	public static bool isRearAir, isFrontAir, isWheeling, isRearWheeling; // Wheel's states
	public static bool isBodyAir; // Body's state
    public static bool isAir; // Is car in the air
	public static bool isScreeching; // Is tire touch the ground at high speed
	public static bool isBraking; // Is Player brakes
	public static bool isRubberBurning; // Is tire touch the ground at great force
    public static float RPM; // Cars wheel rotation per minute
	public static float MaxRPM; // Cars max wheel rotation per minute
    public static float Speed; // Cars speed
    public static float PreviousSpeed; // Cars speed a previous frame
    public static float MaxSpeed; // Cars max speed
	public static float airTime; // Duration in air
    public static float jumpingAirtime; // Same as airTime for animation
    public static float airHeight; // Current height of the car on the y-axis
    public static float airingAngle; // Current angle of the car on the z-axis
    public static float totalMass; // Current total mass for all rigidbodys component
	public static int trickCounter; // Counter for storaging tricks per jump
	// Episode metrics
	public static float metersTravelled;
	public static float metersTravelledForEpisodeWithBonuses;
	public static float landingDelayFixUpd;
	public static float metersJumped;
	public static bool RearTireLanded;
	public static bool FrontTireLanded;
	public static bool RearTireAlive = true;
	public static bool FrontTireAlive = true;
	public static bool MotorAlive = true;

	
	public static int direction; // Cars faced

	public static bool playerLanded;
	public static bool playerJumped;
	public static bool rearTireLanded;
	public static bool frontTireLanded;
	public static float boostForce;
	public static float accelBonus;
	public static float wheelsLandingDelay;

	// Private variables
	List <CarBody> CarBodiesList = new List <CarBody>();

	void Start () {
        float getMass; // Temp
		float getGravity; // Temp
		// Mass is weighted by gravity scale, so a part with gravityScale 0 adds nothing to the
		// total.
		var ChildRigidbodyArray = transform.root.GetComponentsInChildren<Rigidbody2D> ();
		// Get the current total mass for all rigidbodys component
		foreach (Rigidbody2D childRigidbody in ChildRigidbodyArray) {
			getMass = childRigidbody.mass;
            getGravity = childRigidbody.gravityScale;
			// totalMass is static and only added to, so it relies on Reset having zeroed it.
			totalMass += getMass * getGravity;
		}

		var bodies = transform.root.GetComponentsInChildren <CarBody> ();

		foreach (var car in bodies) {
			if (!car.OnlyParticleSpawner) {
				CarBodiesList.Add (car); // Take all bodies except particle spawners
			}
		}

		// CheckBodies runs on a 0.1 second timer, so isBodyAir can lag behind contacts by up to
		// that long.
		InvokeRepeating ("CheckBodies", 0.1f, 0.1f); // Check bodies in the air or not every 0.1 seconds
	}
	void Update () {
        // If not on pause
        if (!GameManager.IsPaused) {

            // If all wheels in the air
            if (isRearAir && isFrontAir && isBodyAir) {
                isAir = true;
                airTime += Time.deltaTime; // Get time in the air by seconds
            } else {
                isAir = false;
                // A hop too short to start a jump leaves no air time behind.
                if (!playerJumped) {
                    airTime = 0f;
                }
            }

			if (playerJumped && !isAir) {
				playerLanded = true;
			}
			
        }
    }

	void CheckBodies () {
		// Any grounded body sets isBodyAir false and stops; it becomes true only if the last body
		// is airborne, and stays unchanged when the list is empty.
		foreach (var car in CarBodiesList) {
			// If at least one part of the vehicle touching the surface
			if (car.touchingGround) {
				isBodyAir = false;
                return;
			}
			isBodyAir = true;
		}
    }

	void FixedUpdate () {

		// perfectLanding is cleared every physics step and set true only on the step a landing
		// completes.
		Car.instance.perfectLanding = false;

		// A jump starts after more than 0.3 seconds of full air time, so short hops earn no boost.
		if (!playerJumped && airTime > 0.3f) {
			playerJumped = true;
			frontTireLanded = false;
			rearTireLanded = false;
			wheelsLandingDelay = 0f;
			playerLanded = false;
		}

		if (playerJumped && !isAir) {

			if (!rearTireLanded && !isRearAir) {
				rearTireLanded = true;
			}
			if (!frontTireLanded && !isFrontAir) {
				frontTireLanded = true;
			}

			// The delay grows only while exactly one wheel is down.
			if (!rearTireLanded && frontTireLanded || !frontTireLanded && rearTireLanded) {
				wheelsLandingDelay += Time.fixedDeltaTime;
			}
			if (frontTireLanded && rearTireLanded) {

				// The boost falls as the delay grows and scales with tricks; e.g. mass 10, air 2
				// s, delay 0.1, 1 trick gives (20-2)/4*2 = 9.
				boostForce = ((totalMass * airTime) - (wheelsLandingDelay * totalMass * airTime)) / 4 * (trickCounter + 1);

				// Clamped to 0..totalMass; a delay above 1 second would make it negative.
				if (boostForce < 0) {
					boostForce = 0;
				} else if (boostForce > totalMass) {
					boostForce = totalMass;
				}

				// The bonus reaches 0 once the delay hits 0.07 seconds.
				accelBonus = 0.7f - 10f * wheelsLandingDelay;
				if (accelBonus < 0f) {
					accelBonus = 0f;
				}

				GameEvents.instance.UseStaticBoost(0.2f);
				playerJumped = false;
				trickCounter = 0;
				airTime = 0;
			}

			if (wheelsLandingDelay < 0.035 && rearTireLanded && frontTireLanded) {
				Car.instance.perfectLanding = true;
			}

			// A one-wheel landing lasting over a second cancels the jump with no boost.
			if (wheelsLandingDelay > 1f) {
				frontTireLanded = false;
				rearTireLanded = false;
				playerJumped = false;
				wheelsLandingDelay = 0f;
				airTime = 0f;
				Car.instance.perfectLanding = false;
			}
		}

		// Episode fixes

		if (playerJumped) {

			if (!RearTireLanded || !FrontTireLanded) {

				if (!RearTireLanded && !isRearAir) {
					RearTireLanded = true;
				}
				if (!FrontTireLanded && !isFrontAir) {
					FrontTireLanded = true;
				}

				// If front or rear tire landed
				if (!RearTireLanded && FrontTireLanded || !FrontTireLanded && RearTireLanded) {
					// Adds 0.5 per physics step rather than elapsed time.
					landingDelayFixUpd += 0.5f;
				}
			}
		}

	}

	/// <summary>
	/// The state is static, so it is cleared here so a new car does not inherit the last car's
	/// values.
	/// </summary>
	void OnDisable () {
		Reset ();
	}

	public static void CheckIsMotorAlive () {
		if (!RearTireAlive && !FrontTireAlive) MotorAlive = false;
	}

    public static void Reset () {
        isRearAir = false;
		isFrontAir = false;
		isWheeling = false;
		isRearWheeling = false;
		isBodyAir = false;
        isAir = false;
		isScreeching = false;
		isBraking = false;
		isRubberBurning = false;
        airingAngle = 0;
        airHeight = 0;
		RPM =  0;
		MaxRPM = 0;
        Speed = 0;
        PreviousSpeed = 0;
        MaxSpeed = 0;
        airTime = 0f;
        totalMass = 0f;
		boostForce = 0;
		accelBonus = 0;
		RearTireAlive = true;
		FrontTireAlive = true;
		MotorAlive = true;
		trickCounter = 0;
		metersTravelled = 0;
		metersJumped = 0;
		metersTravelledForEpisodeWithBonuses = 0;
		RearTireLanded = false;
		FrontTireLanded = false;
		landingDelayFixUpd = 0f;
		playerJumped = false;
		playerLanded = false;
    }
	
}
