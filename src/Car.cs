/*
 * Drives a two-dimensional physics vehicle made of a Rigidbody2D body and WheelJoint2D wheels.
 * Start writes the upgrade levels into GameInfo.SelectedVehicle, fills a CarSettings struct from
 * that vehicle's settings object, and applies the values to the suspension, tire friction, body
 * bounciness, center of mass and engine sound. FixedUpdate reads the Direction input together with
 * the shared CarInfo and BoosterHandler state each physics step. In the air it applies spin
 * torque; on the ground it applies a push force; it then sets the motor speeds and writes the
 * motor structs back into the joints. The LandingBoost setter and several timed Invoke calls
 * switch flags off later and freeze the car after death or after a fall below y = 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class Car : MonoBehaviour {

    /// <summary>
    /// Raised from the LandingBoost setter, only when a boost also starts its particle and feedback
    /// effects.
    /// </summary>
    public delegate void LandingBoostEventHandler();
    public static event LandingBoostEventHandler OnLandingBoost;

    private static Car _instance;

    /// <summary>
    /// Lazy accessor: the first read searches the scene with FindObjectOfType and caches the
    /// result. It returns null while no Car exists.
    /// </summary>
    public static Car instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<Car>();
            }
            return _instance;
        }
    }

    public GameObject propellerPrefab;
    /// <summary>
    /// Animator of the propeller instance that Start spawns. TogglePropellerAnimation needs it, so
    /// it can only be called after Start has run.
    /// </summary>
    private Animator propellerAnim;

    [FMODUnity.EventRefAttribute]
    public string EngineSoundAsset;

    /// <summary>
    /// These exhaust and engine bounds are only passed on to BobSoundManager.SelectEngineSound in
    /// Start.
    /// </summary>
    public float MaxExhaustValue = 1f;
    public float MinExhaustValue = 0f;

    public float MaxExhaustVolume = 1f;
    public float MinExhaustVolume = 0f;

    public float EngineMin = 0.2f;
    public float EngineMax = 1f;

    public bool CAR_DEBUG = false;

    /// <summary>
    /// The four upgrade levels are copied into the selected vehicle only when the UI state is Game.
    /// In any other state Start forces all four to 1.
    /// </summary>
    [Range(1, 7)]
    public int SpeedUpgrades = 7;
    [Range(1, 7)]
    public int SpinUpgrades = 7;
    [Range(1, 7)]
    public int SuspensionUpgrades = 7;
    [Range(1, 7)]
    public int TireUpgrades = 7;

    public Enums.Vehicle CarNumber;

    public Transform centerOfMass;

    public ParticleManager CarParticleManager;

    /// <summary>
    /// Ramp factor multiplied by torque to give the motor speed. It grows by the frame time on
    /// every physics step, so it reaches 1 after about a second of holding a direction. It jumps to
    /// 1 in the air, is reset to 0 when the input reverses or when the car coasts at 6 or less, and
    /// can exceed 1 when a landing-boost bonus is added.
    /// </summary>
    private float frontAccelerator;
    private float speedMultiplier;
    private float spinMultiplier;
    private float suspensionMultiplier;
    private float tireMultiplier;

    /// <summary>
    /// FixedUpdate rewrites this input. On the ground it is snapped to -1, 0 or 1; during a fast
    /// spin it is halved to ±0.5; while wheeling it decays by a factor of 0.8 per step.
    /// </summary>
    public float Direction;
    /// <summary>
    /// True when no direction is held; in that case every joint motor is switched off so the wheels
    /// roll freely.
    /// </summary>
    private bool throttle;
    private bool isBraking;

    private Rigidbody2D myRigidBody2D;
    private Rigidbody2D tireRigidBody2D;

    private WheelJoint2D[] wheelJoints;

    private JointSuspension2D frontSuspension;
    private JointSuspension2D rearSuspension;

    /// <summary>
    /// JointMotor2D is a struct, so these fields are copies. Changing motorSpeed here has no effect
    /// until the struct is assigned back to wheelJoints[i].motor at the end of FixedUpdate.
    /// </summary>
    private JointMotor2D motorBack;
    private JointMotor2D motorFront;
    private JointMotor2D motorMiddle;

    private PhysicsMaterial2D gripTire;
    private PhysicsMaterial2D tire;
    private PhysicsMaterial2D sharedBodyMaterial;

    /// <summary>
    /// Direction at the last motor update. A reversal from -1 to forward, or from 1 to reverse,
    /// restarts the acceleration ramp.
    /// </summary>
    private float lastDirection;

    /// <summary>
    /// One-shot flag that is set from outside. The next airborne FixedUpdate adds an impulse torque
    /// and clears it, so each set gives exactly one kick.
    /// </summary>
    public bool TurningImpulse = false;

    /// <summary>
    /// Default wind factor, replaced in Start when a windgenerator instance exists.
    /// </summary>
    private float verticalWindForceMultiplier = 0.05f;

    private float _landingBoost = 0;

    /// <summary>
    /// Blocks forward motor drive until LateGasOn clears it, half a second after Start. Reverse
    /// drive is not blocked.
    /// </summary>
    private bool SlowAccelerating = true;

    public bool perfectLanding = false;
    public int CollectedBoxesThisSession;
    public bool DoubleBoxes;
    /// <summary>
    /// While true, the entire controller block in FixedUpdate is skipped. Start sets it for four
    /// seconds when an event is going on.
    /// </summary>
    public bool EventDelay = false;

    /// <summary>
    /// Tuning values for one vehicle at its current upgrade levels. BaseCarSettings.GetSettings
    /// fills them once in Start, and FixedUpdate only reads them.
    /// </summary>
    public struct CarSettings
    {
        public float maxTorque;
        public float maxSpeed;
        public float maxSpin;
        public float torque;
        public float speedMultiplier;
        public float spinMultiplier;
        public float suspensionFrequency;
        public float suspensionDamp;
        public float frontSuspensionAngle;
        public float rearSuspensionAngle;
        public float tire;
        public float stabilizer;
        public float bodyGrip;
        public float downforce;
        public float bodyBounciness;
        public Vector2 centerOfMass;
        public float clockwiseRotationMax;
        public float clockwiseRotationFactor;
        public float counterClockwiseRotationFactor;
        public float airResistanceMultiplier;
        public Enums.CarType carType;
    }

    private CarSettings carSettings;
    private BaseCarSettings car;
    private float force;
    private float speed;
    private Vector3 bodyAngle;

    /// <summary>
    /// Start this instance.
    /// </summary>
	void Start() 
    {
        CollectedBoxesThisSession = 0;
        DoubleBoxes = false;
        // Joint order on the GameObject matters: index 0 is handled as the front wheel, index 1 as
        // the rear wheel, and an optional index 2 as the middle wheel.
        wheelJoints = transform.gameObject.GetComponents<WheelJoint2D>();
        motorFront = wheelJoints[0].motor;
        motorBack = wheelJoints[1].motor;

        if (wheelJoints.Length > 2)
        {
            motorMiddle = wheelJoints[2].motor;
        }

        myRigidBody2D = GetComponent<Rigidbody2D>();
        // The rear tire is looked up as a sibling named "Rear Tire" under this object's parent.
        tireRigidBody2D = transform.parent.FindChild("Rear Tire").GetComponent<Rigidbody2D>();

        // This is the collider's sharedMaterial, so the friction written below changes the
        // material for every collider that uses it.
        tire = GameObject.FindGameObjectWithTag("front_tire").GetComponent<Collider2D>().sharedMaterial;

        if (CAR_DEBUG == true)
        {
            Debug.Log("AUTON ASETUKSET SIIRRETTY TÄHÄN VÄLIAIKAISESTI AUTON DEVAUSTA VARTEN");
            // With CAR_DEBUG on, the vehicle is built from this component's CarNumber instead of
            // using the player's selection.
            GameInfo.SelectedVehicle = BellariaUtils.CreateVehicle(CarNumber);
        }
        if(GameManager.currentUIState == Enums.UIState.Game)
        {
            GameInfo.SelectedVehicle.TopSpeedUpgrades = SpeedUpgrades;
            GameInfo.SelectedVehicle.SpinUpgrades = SpinUpgrades;
            GameInfo.SelectedVehicle.SuspensionUpgrades = SuspensionUpgrades;
            GameInfo.SelectedVehicle.TireUpgrades = TireUpgrades;
        }
        else
        {
            GameInfo.SelectedVehicle.TopSpeedUpgrades = 1;
            GameInfo.SelectedVehicle.SpinUpgrades = 1;
            GameInfo.SelectedVehicle.SuspensionUpgrades = 1;
            GameInfo.SelectedVehicle.TireUpgrades = 1;
        }

        // The settings are read after the upgrade levels are written above, so GetSettings
        // computes values for those levels; swapping the two steps would use stale levels.
        carSettings = new CarSettings();
        car = GameInfo.SelectedVehicle.CarSettings;
        car.GetSettings(ref carSettings, GameInfo.SelectedVehicle);

        // Stored globally; the engine sound below receives it divided by 10.
        CarInfo.MaxSpeed = carSettings.maxSpeed;

        // JointSuspension2D is a struct as well. The copies are edited and then assigned back to
        // the joints, otherwise the changes would not apply.
        frontSuspension = wheelJoints[0].suspension;
        rearSuspension = wheelJoints[1].suspension;

        // Set suspension's for all cars.
        frontSuspension.frequency = carSettings.suspensionFrequency;
        rearSuspension.frequency = carSettings.suspensionFrequency;
        frontSuspension.angle = carSettings.frontSuspensionAngle;
        rearSuspension.angle = carSettings.rearSuspensionAngle;
        frontSuspension.dampingRatio = carSettings.suspensionDamp;
        rearSuspension.dampingRatio = carSettings.suspensionDamp;
        wheelJoints[0].suspension = frontSuspension;
        wheelJoints[1].suspension = rearSuspension;

        // Set physics for tires.
        if (GameInfo.SelectedEpisode is WinterOne)
        {
            // In a WinterOne episode the friction is a hundredth of the normal value; for example,
            // a tire value of 2 becomes 0.02.
            tire.friction = carSettings.tire / 100;
        } else
        {
            tire.friction = carSettings.tire;
        }

        // Disabling and then re-enabling each tire collider recreates it in the physics world
        // after the shared material was edited.
        GameObject.FindGameObjectWithTag("rear_tire").GetComponent<Collider2D>().enabled = false;
        GameObject.FindGameObjectWithTag("rear_tire").GetComponent<Collider2D>().enabled = true;

        GameObject.FindGameObjectWithTag("front_tire").GetComponent<Collider2D>().enabled = false;
        GameObject.FindGameObjectWithTag("front_tire").GetComponent<Collider2D>().enabled = true;

        // The propeller is spawned at the position of the "Propeller" child and parented to the
        // car so that it moves with the body.
        GameObject spawnedPropeller = Instantiate(propellerPrefab, transform.FindChild("Propeller").position, Quaternion.identity);
        spawnedPropeller.transform.SetParent(transform);
        propellerAnim = spawnedPropeller.GetComponent<Animator>();

        // Set center of mass and engine sound.
        centerOfMass.transform.localPosition = carSettings.centerOfMass;
        // For example, a maxSpeed of 50 is passed to the engine sound as 5.
        BobSoundManager.instance.SelectEngineSound(EngineSoundAsset, CarInfo.MaxSpeed / 10f, MinExhaustValue, MaxExhaustValue, MinExhaustVolume, MaxExhaustVolume, EngineMin, EngineMax);

        if (windgenerator.instance)
        {
            // Shared with the wind system, so the copter lift below uses the same vertical factor
            // as the wind.
            verticalWindForceMultiplier = windgenerator.instance.verticalWindForceMultiplier;
        }

        // Update body parameters.
        transform.FindChild("Body").GetComponent<Collider2D>().sharedMaterial.bounciness = carSettings.bodyBounciness;
        GetComponent<Rigidbody2D>().centerOfMass = centerOfMass.transform.localPosition;
        CarParticleManager = GetComponentInChildren<ParticleManager>();
        // Polls once per second, starting after one second, for the car falling below y = 0.
        InvokeRepeating("KillIfOutOfUniversum", 1f, 1f);

        // Cancelling first ensures that only one LateGasOn is pending if Start runs again.
        CancelInvoke("LateGasOn");
        Invoke("LateGasOn", 0.5f);

        // In CopterMode during an event, the car starts flying one second after spawning.
        if (BobEventManager.instance.CurrentMutator == BobEventManager.MutatorType.CopterMode && GameInfo.EventGoingOn)
        {
            Invoke("FlyToMoon", 1f);
        }

        if(GameInfo.EventGoingOn)
        {
            EventDelay = true;
            Invoke("SetEventDelayFalse", 4f);
        }
        
	}

    void FlyToMoon()
    {
        // Passing float.MaxValue as the duration keeps the flight going for the rest of the run.
        BoosterHandler.flyToMoon(float.MaxValue);
    }

    /// <summary>
    /// Lates the gas on.
    /// </summary>
    void LateGasOn()
    {
        SlowAccelerating = false;
    }

    void SetEventDelayFalse()
    {
        EventDelay = false;
    }

    /// <summary>
    /// Keeps the rigidbody's center of mass in sync.
    /// </summary>
    void Update() 
    {
        if (!GameManager.IsPaused)
        {
            // The marker's local position changes every physics step (zero in the air, the
            // configured value on the ground), so this keeps the rigidbody's center of mass in
            // sync with it between steps.
            myRigidBody2D.centerOfMass = centerOfMass.transform.localPosition;
        }
    }

    public void TogglePropellerAnimation(bool show){
        // Drives the propeller Animator's "Play" bool; true starts the spinning animation.
        propellerAnim.SetBool("Play", show);
    }

	void FixedUpdate() 
    {
        // Speed is recorded every physics step, even while paused or dead, so PreviousSpeed always
        // holds the previous step's value.
        CarInfo.PreviousSpeed = CarInfo.Speed;
        CarInfo.Speed = myRigidBody2D.velocity.magnitude;

        if (!GameManager.IsPaused && !GameManager.IsDead) {

            // COPTER
            if (BoosterHandler.flyingShortTerm)
            {
                // Copter lift grows with speed. For example, speed 20, airResistanceMultiplier 2
                // and a wind factor of 0.05 give an upward part of 20/2*0.05*0.7 = 0.35 and a
                // rightward part of 0.05, applied in body space each step.
                Vector2 flyForce = Vector2.up * (CarInfo.Speed / car.airResistanceMultiplier) * verticalWindForceMultiplier * 0.7f
                    + Vector2.right * verticalWindForceMultiplier;

                myRigidBody2D.AddRelativeForce(flyForce, ForceMode2D.Impulse);
            }

            // CONTROLLERS
            if (!EventDelay && CarInfo.MotorAlive)
                {
                    // Downforce applies only when the car is firmly grounded. It acts along the
                    // body's down axis and is proportional to the signed horizontal velocity and
                    // the downforce boost.
                    if (!CarInfo.isAir && CarInfo.airTime < 0.05f)
                    {
                        speed = myRigidBody2D.velocity.x;
                        myRigidBody2D.AddForce(-transform.up * speed * carSettings.downforce * 0.05f * BoosterHandler.downforceBoost);
                    }

                    // Airborne branch, entered when any wheel is off the ground; the input steers
                    // rotation instead of the motors.
                    if (CarInfo.isRearAir || CarInfo.isFrontAir)
                    {
                        // angularVelocity is measured in degrees per second. Past 300 with full
                        // input in the same direction, the input is halved to limit the spin rate.
                        if (CarInfo.isAir && myRigidBody2D.angularVelocity > 300f && Direction == 1f)
                        {
                            Direction = 0.5f;
                        }
                        else if (CarInfo.isAir && myRigidBody2D.angularVelocity < -300f && Direction == -1f)
                        {
                            Direction = -0.5f;
                        }
                        else if (CarInfo.isAir && (myRigidBody2D.angularVelocity > 10f && Direction == -1f || myRigidBody2D.angularVelocity < -10f && Direction == 1f))
                        {
                            myRigidBody2D.AddTorque((-myRigidBody2D.angularVelocity * 10f) * Mathf.Pow(Mathf.Lerp(0, 1, carSettings.spinMultiplier / carSettings.maxSpin), 3f));
                        }
                        else if (CarInfo.isWheeling && !CarInfo.isAir)
                        {
                            // Wheeling on the ground: holding reverse below speed 30 tips the car
                            // using torque proportional to its mass; otherwise, above speed 10, a
                            // torque proportional to speed is applied.
                            if (Direction < 0f && CarInfo.Speed < 30f)
                            {
                                myRigidBody2D.AddTorque(-CarInfo.totalMass * 3, ForceMode2D.Force);
                            }
                            else if (Mathf.Abs(CarInfo.Speed) > 10f)
                            {
                                myRigidBody2D.AddTorque(-CarInfo.Speed * 1.4f, ForceMode2D.Force);
                            }
                            Direction = (Direction * 0.8f);
                        }
                        else if (CarInfo.isAir && Direction > 0f && Direction < 1f)
                        {
                            Direction = 1f;
                        }

                        // While the body is airborne and the input is negative, the input is
                        // pushed further negative by fixedDeltaTime times the factor each step
                        // until it reaches clockwiseRotationMax. For example, a factor of 2 at a
                        // 0.02 step moves -1 to -1.04.
                        if (CarInfo.isBodyAir && Direction < 0f /*last ei pakollinen*/ && Direction > carSettings.clockwiseRotationMax)
                        {
                            Direction = Direction - Time.fixedDeltaTime * carSettings.clockwiseRotationFactor;
                        }

                        if (TurningImpulse)
                        {
                            myRigidBody2D.AddTorque((carSettings.spinMultiplier * Direction * 0.68f), ForceMode2D.Impulse);

                            TurningImpulse = false;
                        }


                        myRigidBody2D.AddTorque(carSettings.spinMultiplier * 1.45f * Direction);
                        // In the air, the center of mass is moved to the body origin; the ground
                        // branch restores the configured offset.
                        centerOfMass.localPosition = Vector2.zero;
                        myRigidBody2D.centerOfMass = centerOfMass.localPosition;
                    }
                    else
                    {
                        // Always turn combination of directions to finished value (-1, 0 or 1).
                        if (Direction != -1f && Direction != 1f)
                        {
                            // For example, 0.5 left over from the air becomes 1, -0.5 becomes -1,
                            // and 0 stays 0.
                            if (Direction > 0f)
                            {
                                Direction = 1f;
                            }
                            else if (Direction < 0f)
                            {
                                Direction = -1f;
                            }
                        }

                        centerOfMass.localPosition = carSettings.centerOfMass;

                        myRigidBody2D.centerOfMass = centerOfMass.localPosition;

                        // The push force falls linearly from speedMultiplier + tire/0.01 down to 0
                        // as |speed| rises to speedMultiplier; Lerp clamps, so it is 0 above that
                        // speed. For example, speedMultiplier 40 and tire 0.5 give 90; at speed 20
                        // this is 45, and after dividing by 5 it is 9 times the speed boost.
                        force = Mathf.Lerp(carSettings.speedMultiplier + carSettings.tire / 0.01f, 0f, Mathf.Abs(CarInfo.Speed / carSettings.speedMultiplier));
                        force = (force / 5f) * BoosterHandler.speedBoost;
                        // The push direction is the body's heading rotated 5 degrees downward.
                        bodyAngle = Quaternion.AngleAxis(transform.eulerAngles.z - 5f, Vector3.forward) * Vector3.right;
                        myRigidBody2D.AddForce(bodyAngle * Direction * force);
                        // Stabilizer torque scales with speed and is applied on every grounded
                        // step, whatever the input.
                        myRigidBody2D.AddTorque(carSettings.stabilizer * Mathf.PI * CarInfo.Speed * 0.001f);
                    }

                    // While LandingBoost is positive, an impulse along the body heading is added
                    // on every physics step until FartDisabler resets the boost. A short-term
                    // booster scales it by total mass / 5; otherwise CarInfo.boostForce is used.
                    if (LandingBoost > 0f)
                    {
                        if (BoosterHandler.boosterShortTerm)
                        {
                            bodyAngle = Quaternion.AngleAxis(transform.eulerAngles.z, Vector3.forward) * Vector3.right;
                            myRigidBody2D.AddForce((bodyAngle * CarInfo.totalMass * BoosterHandler.landingBoost / 5), ForceMode2D.Impulse);
                        }
                        else
                        {
                            bodyAngle = Quaternion.AngleAxis(transform.eulerAngles.z, Vector3.forward) * Vector3.right;
                            myRigidBody2D.AddForce((bodyAngle * CarInfo.boostForce * BoosterHandler.landingBoost), ForceMode2D.Impulse);
                        }
                    }

                    if (Direction > 0f && !SlowAccelerating)
                    {
                        throttle = false;
                        isBraking = false;
                        CarInfo.isRubberBurning = false;

                        // Holding forward while moving left at 20 or more brakes instead of
                        // driving: the motor speeds are set to 0, and braking counts only when the
                        // rear wheel is grounded.
                        if (myRigidBody2D.velocity.x <= -20f)
                        {
                            motorBack.motorSpeed = 0f;
                            motorFront.motorSpeed = 0f;
                            motorMiddle.motorSpeed = 0f;

                            if (!CarInfo.isRearAir)
                            {
                                isBraking = true;
                            }
                            else
                            {
                                isBraking = false;
                            }
                        }
                        else
                        {
                            if (lastDirection == -1f)
                            {
                                frontAccelerator = 0f;
                            }

                            frontAccelerator += Time.deltaTime;
                            // Any time in the air fills the ramp at once, so drive is at full
                            // strength on landing.
                            if (frontAccelerator > 1f || CarInfo.isAir)
                            {
                                frontAccelerator = 1f;
                            }


                            if (LandingBoost > 0f && !BoosterHandler.boosterShortTerm)
                            {
                                // A landing boost adds accelBonus on top of the ramp, so the motor
                                // speed can exceed the torque.
                                frontAccelerator += CarInfo.accelBonus;
                            }

                            // Rear-wheel drive switches the front joint's motor off and drives the
                            // rear motor only. Four-wheel drive drives each wheel that is still
                            // alive.
                            switch (carSettings.carType)
                            {
                                case Enums.CarType.RearWheelDrive:
                                    if (CarInfo.RearTireAlive)
                                    {
                                        motorBack.motorSpeed = carSettings.torque * frontAccelerator;
                                    }
                                    wheelJoints[0].useMotor = false;
                                    break;
                                case Enums.CarType.FourWheelDrive:
                                    if (CarInfo.RearTireAlive)
                                    {
                                        motorBack.motorSpeed = carSettings.torque * frontAccelerator;
                                    }
                                    if (CarInfo.FrontTireAlive)
                                    {
                                        motorFront.motorSpeed = carSettings.torque * frontAccelerator;
                                    }
                                    break;
                                case Enums.CarType.SixWheelDrive:
                                    Debug.Log("TÄÄ EI OO VALMIS");

                                    motorBack.motorSpeed = carSettings.torque * frontAccelerator;
                                    motorFront.motorSpeed = carSettings.torque * frontAccelerator;
                                    motorMiddle.motorSpeed = carSettings.torque * frontAccelerator;
                                    break;
                            }

                            // Gravel particles and screeching play while the rear wheel is
                            // grounded and the car's horizontal velocity is below 30.
                            if (!CarInfo.isRearAir && myRigidBody2D.velocity.x < 30f)
                            {
                                CarParticleManager.PlayGravel();
                                CarInfo.isScreeching = true;
                            }
                            else
                            {
                                CarInfo.isScreeching = false;
                            }

                            lastDirection = Direction;
                        }
                    }
                    else if (Direction < 0f)
                    {
                        // Reverse mirrors forward: while moving right at 20 or more it brakes.
                        // Rubber burning and brake gravel happen only when the front wheel is
                        // grounded; otherwise the motors drive with a negative ramp.
                        throttle = false;
                        isBraking = false;

                        if (myRigidBody2D.velocity.x >= 20f)
                        {
                            CarInfo.isScreeching = false;
                        
                            motorBack.motorSpeed = 0f;
                            motorFront.motorSpeed = 0f;
                            motorMiddle.motorSpeed = 0f;

                            if (!CarInfo.isFrontAir)
                            {
                                CarInfo.isRubberBurning = true;
                                CarParticleManager.PlayBrakeGravel();
                                isBraking = true;
                            } else
                            {
                                isBraking = false;
                                CarInfo.isRubberBurning = false;
                            }
                        }
                        else
                        {
                            CarInfo.isRubberBurning = false;

                            // Reversing straight out of a forward drive restarts the ramp from
                            // zero.
                            if (lastDirection == 1f)
                            {
                                frontAccelerator = 0f;
                            }

                            frontAccelerator += Time.deltaTime;
                            if (frontAccelerator > 1f || CarInfo.isAir)
                            {
                                frontAccelerator = 1f;
                            }

                            switch (carSettings.carType)
                            {
                                case Enums.CarType.RearWheelDrive:
                                    if (CarInfo.RearTireAlive)
                                    {
                                        motorBack.motorSpeed = carSettings.torque * -frontAccelerator;
                                    }
                                    wheelJoints[0].useMotor = false;
                                    break;
                                case Enums.CarType.FourWheelDrive:
                                    if (CarInfo.RearTireAlive)
                                    {
                                        motorBack.motorSpeed = carSettings.torque * -frontAccelerator;
                                    }
                                    if (CarInfo.FrontTireAlive)
                                    {
                                        motorFront.motorSpeed = carSettings.torque * -frontAccelerator;
                                    }
                                    break;
                                case Enums.CarType.SixWheelDrive:
                                    motorBack.motorSpeed = carSettings.torque * -frontAccelerator;
                                    motorFront.motorSpeed = carSettings.torque * -frontAccelerator;
                                    motorMiddle.motorSpeed = carSettings.torque * -frontAccelerator;
                                    break;
                            }

                            lastDirection = Direction;
                        }
                    }
                    else
                    {
                        // No input means coasting; the motors are released further down.
                        CarInfo.isScreeching = false;
                        // Throttle. 
                        throttle = true;
                        isBraking = false;

                        // Reset frontaccelerator if speed is too low.
                        if (Mathf.Abs(myRigidBody2D.velocity.x) <= 6f)
                        {
                            frontAccelerator = 0f;
                        }
                    }

                    // The braking state is published for other systems only after all the input
                    // branches have settled it.
                    CarInfo.isBraking = isBraking;

                    // The motor structs must be copied back into the joints here, otherwise the
                    // speeds set above never reach the physics engine.
                    if (!throttle)
                    {
                        switch (carSettings.carType)
                        {
                            case Enums.CarType.RearWheelDrive:
                                if (!isBraking)
                                {
                                    // For rear-wheel drive, the front joint's motor is enabled
                                    // only while braking, so that it can hold the front wheel
                                    // back.
                                    wheelJoints[0].useMotor = false;
                                }
                                else
                                {
                                    wheelJoints[0].useMotor = true;
                                }
                                wheelJoints[1].motor = motorBack;

                                break;
                            case Enums.CarType.FourWheelDrive:
                                wheelJoints[0].motor = motorFront;
                                wheelJoints[1].motor = motorBack;

                                break;
                            case Enums.CarType.SixWheelDrive:
                                wheelJoints[0].motor = motorFront;
                                wheelJoints[1].motor = motorBack;
                                wheelJoints[2].motor = motorMiddle;
                                break;
                        }
                    }
                    else
                    {
                        // While coasting, every joint motor is turned off so that the wheels spin
                        // freely.
                        for (int i = 0; i < wheelJoints.Length; i++)
                        {
                            wheelJoints[i].useMotor = false;
                        }
                        CarInfo.isScreeching = false;
                    }
                }
        }
	}

    /// <summary>
    /// Turns off every joint motor. With slowPlayer, a linear drag of 5 also slows the body down.
    /// </summary>
    public void DisableMotors(bool slowPlayer = false) {
        foreach (WheelJoint2D w2d in wheelJoints) {
            w2d.useMotor = false;
        }

        if(slowPlayer){
            myRigidBody2D.drag = 5f;
        }
    }

    /// <summary>
    /// Freezes the car shortly after it leaves the screen once the player is dead.
    /// </summary>
    void OnBecameInvisible()
    {
        if (GameManager.IsDead)
        {
            // One second after a dead car leaves the screen, it is made kinematic so the physics
            // engine stops moving it.
            Invoke("SetKinematic", 1f);
        }
    }

    #region LANDING BOOST

    /// <summary>
    /// Scheduled by the LandingBoost setter. It ends the boost by clearing the short-term booster,
    /// setting LandingBoost to 0 and stopping the boost particles.
    /// </summary>
    void FartDisabler()
    {
        BoosterHandler.boosterShortTerm = false;
        LandingBoost = 0f;
        CarParticleManager.PlayBoost(false);
    }

    /// <summary>
    /// The value is the boost duration in seconds. Each positive set cancels the pending
    /// FartDisabler and schedules a new one, so a later boost restarts the timer instead of
    /// stacking. Setting 0 only stores the value.
    /// </summary>
    public float LandingBoost
    {
        get
        {
            return _landingBoost;
        }
        set
        {
            _landingBoost = value;
            if (value > 0f && CarInfo.MotorAlive)
            {
                CancelInvoke("FartDisabler");
                Invoke("FartDisabler", value);
                // Effects and the OnLandingBoost event fire only for a strong landing (boostForce
                // above 5 and accelBonus above 0.2) or while the short-term booster is active.
                if (CarInfo.boostForce > 5f && CarInfo.accelBonus > 0.2)
                {

                    // Particle size grows linearly with boost force: boostForce 10 gives about
                    // 4.17, and boostForce 20 gives 5.5.
                    float particleSize = (0.133333333f * CarInfo.boostForce) + 2.833333333f;
                    CarParticleManager.BoostParticles.GetComponent<ParticleSystem>().startSize = particleSize;
                    CarParticleManager.PlayBoost(true);
					AnimationManager.instance.PlayFeedback(Enums.Feedback.Boost);
                    OnLandingBoost();
                }
                else if (BoosterHandler.boosterShortTerm)
                {
                    CarParticleManager.PlayBoost(true);
                    AnimationManager.instance.PlayFeedback(Enums.Feedback.Boost);
                    OnLandingBoost();
                }
            }
        }
    }

    #endregion

    #region DEAD

    void SetKinematic()
    {
        // A kinematic body is no longer moved by forces or gravity, so the car stays where it is.
        GetComponent<Rigidbody2D>().isKinematic = true;
    }

    /// <summary>
    /// Three sweeps cover this object and its children, its ancestors, and every collider under the
    /// parent, including the tire siblings. Overlapping colliders are simply switched more than
    /// once.
    /// </summary>
    void DisableColliders()
    {
        foreach (Collider2D item in GetComponentsInChildren<Collider2D>())
        {
            item.enabled = false;
        }
        foreach (Collider2D item in GetComponentsInParent<Collider2D>())
        {
            item.enabled = false;
        }
        foreach (Collider2D item in transform.parent.GetComponentsInChildren<Collider2D>())
        {
            item.enabled = false;
        }
    }

    /// <summary>
    /// Reverses DisableColliders over the same three sets of colliders.
    /// </summary>
    void EnableColliders()
    {
        foreach (Collider2D item in GetComponentsInChildren<Collider2D>())
        {
            item.enabled = true;
        }
        foreach (Collider2D item in GetComponentsInParent<Collider2D>())
        {
            item.enabled = true;
        }
        foreach (Collider2D item in transform.parent.GetComponentsInChildren<Collider2D>())
        {
            item.enabled = true;
        }
    }

    void KillIfOutOfUniversum()
    {
        // Runs once per second from Start. Below y = 0, the body is made kinematic after one
        // second, stat counting stops, and CarHealth.UpdateHealth is called with 1337.
        if (transform.position.y < 0f)
        {
            Invoke("SetKinematic", 1f);
            GetComponent<StatsCounter>().enabled = false;
            CarHealth.instance.UpdateHealth(1337);
        }
    }

    #endregion
}
