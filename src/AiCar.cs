/*
 * Drives a computer-controlled rival car with simple physics rules. Start caches the rigidbody,
 * the wheel joints and the AiCarInfo air flags, adjusts the push force and starts two timers.
 * FixedUpdate pushes the car right on every physics step, and ControlUpdate runs every 0.1 s.
 * ControlUpdate sets canThrow from the car's distance to the player's car and adds leveling torque
 * and a wind impulse while the car is airborne. SpawnStuff reads canThrow and asks the
 * FlyingObstaclesDispenser for an obstacle.
 */
using UnityEngine;

public class AiCar : MonoBehaviour
{
    private static AiCar _instance;

    public static AiCar instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<AiCar>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Base push for each physics step. Start lowers it by 25 during an event and then scales it by
    /// 0.8 for WinterOne, so both together give (150 - 25) * 0.8 = 100.
    /// </summary>
    private float force = 150f;
    private float windForce = -0.1f;
    public bool canThrow;
    public Transform centerOfMass;
    private Transform carTransform;
    private float airingAngle;
    private JointSuspension2D frontSuspension;
    private JointSuspension2D rearSuspension;
    private Rigidbody2D myRigidBody2D;
    private Rigidbody2D tireRigidBody2D;
    private WheelJoint2D[] wheelJoints;
    private JointMotor2D motorBack;
    private JointMotor2D motorFront;
    private float angle;
    private float rotation;
    private FlyingObstaclesDispenser obstacleDispenser;
    private AiCarInfo myAiCarInfo;
    public ParticleManager AiParticleManager;

    void Start()
    {
        myRigidBody2D = GetComponent<Rigidbody2D>();
        tireRigidBody2D = transform.parent.FindChild("Base/Front Tire").GetComponent<Rigidbody2D>();
        GetComponent<Rigidbody2D>().centerOfMass = centerOfMass.transform.localPosition;
        myRigidBody2D.centerOfMass = centerOfMass.transform.localPosition;

        wheelJoints = gameObject.GetComponents<WheelJoint2D>();
        carTransform = transform;

        // Index 0 is treated as the front wheel and index 1 as the rear, so the object needs at
        // least two WheelJoint2D components. Suspension and motor are structs, so each is edited
        // as a copy and then assigned back.
        frontSuspension = wheelJoints[0].suspension;
        rearSuspension = wheelJoints[1].suspension;
        frontSuspension.angle = 90f;
        rearSuspension.angle = 90f;
        wheelJoints[0].suspension = frontSuspension;
        wheelJoints[1].suspension = rearSuspension;

        motorFront = wheelJoints[0].motor;
        motorBack = wheelJoints[1].motor;
        motorBack.motorSpeed = 100f;
        wheelJoints[1].motor = motorBack;
        AiParticleManager = GetComponentInChildren<ParticleManager>();

        InvokeRepeating("ControlUpdate", 0.1f, 0.1f);
        if (!GameInfo.EventGoingOn && BobEventManager.instance.CurrentMutator != BobEventManager.MutatorType.CowMode)
        {
            InvokeRepeating("SpawnStuff", 5f, 1f);
        }
        obstacleDispenser = FindObjectOfType<FlyingObstaclesDispenser>();

        if (GameInfo.EventGoingOn == true)
        {
            force = force - 25;
        }

        if (GameInfo.SelectedEpisode is WinterOne)
        {
            force = force * 0.8f;
        }

        windForce = windgenerator.instance.horizontalWindForceMultiplier;

        myAiCarInfo = GetComponentInChildren<AiCarInfo>();

    }

    private void FixedUpdate()
    {
        if (!GameManager.IsPaused && !GameManager.IsDead)
        {
            // True unless all three air flags are set, so the push continues while any one of them
            // is false.
            if (!myAiCarInfo.isAir || !myAiCarInfo.isRearAir || !myAiCarInfo.isFrontAir)

                if (!Car.instance.EventDelay)
                {
                    myRigidBody2D.AddForce(Vector2.right * force);
                }
        }
    }

    private void SpawnStuff()
    {
        // Cancels its own repeat and registers again with a fresh random first delay of 1 to 2 s,
        // so the gap varies from call to call.
        CancelInvoke("SpawnStuff");
        if (canThrow)
        {
            obstacleDispenser.AICarObstacleSpawner();
        }
        InvokeRepeating("SpawnStuff", Random.Range(1f, 2f), Random.Range(1f, 1f));
    }

    private void ControlUpdate()
    {
        if (!GameManager.IsPaused && !GameManager.IsDead)
        {
            // Throwing is allowed only while this car is more than 30 and less than 80 units ahead
            // of the player's car on x. At 50 ahead canThrow is true, and behind the player it is
            // false.
            if ((transform.position.x - Car.instance.gameObject.transform.position.x) > 30f && (transform.position.x - Car.instance.gameObject.transform.position.x) < 80f)
            {
                canThrow = true;
            }
            else
            {
                canThrow = false;
            }

            angle = carTransform.eulerAngles.z;

            if (myAiCarInfo.isAir || myAiCarInfo.isRearAir || myAiCarInfo.isFrontAir)
            {
                // With the front up and the rear down, the torque is -vx * 7, so vx 20 gives -140.
                // The opposite case gives +vx * 18. Otherwise the angle picks a fixed -50 or +65.
                if (!myAiCarInfo.isRearAir && myAiCarInfo.isFrontAir)
                {
                    myRigidBody2D.AddTorque(-myRigidBody2D.velocity.x * 7);
                }
                else if (myAiCarInfo.isRearAir && !myAiCarInfo.isFrontAir)
                {
                    myRigidBody2D.AddTorque(myRigidBody2D.velocity.x * 18);
                }
                else if (angle > 30f && angle < 100f)
                {
                    myRigidBody2D.AddTorque(-50);
                }
                else
                {
                    myRigidBody2D.AddTorque(65);
                }

                if (myAiCarInfo.isAir == true)
                {
                    if (myRigidBody2D.velocity.x > 50)
                    {
                        // Outside these ranges, rotation keeps its value from an earlier call. At
                        // 30 or 330 degrees its absolute value is 0.5, which gives an impulse of
                        // 0.5 * 400 * windForce.
                        if (angle > 0 && angle < 90 || angle > 270 && angle < 360)
                        {
                            rotation = Mathf.Sin(angle * Mathf.Deg2Rad);
                        }

                        myRigidBody2D.AddForce(Vector2.right * Mathf.Abs(rotation) * 400f * windForce, ForceMode2D.Impulse);
                    }
                }
            }

            else
            {
                // On the ground only a tiny torque is added: vx 20 gives 0.04.
                myRigidBody2D.AddTorque(myRigidBody2D.velocity.x * 0.002f);
            }
        }
    }
}
