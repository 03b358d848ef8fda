/*
 * Pause or death halts both the start of the leak and the dripping. Once the leak has started,
 * nothing here stops it.
 */
using UnityEngine;

/// <summary>
/// Once the car's health falls below LeakHealth, the motor smokes and drops oil blobs from the
/// "OilLeakPool"; FireOnOff tells each blob whether it burns.
/// </summary>
public class OilLeaker : MonoBehaviour
{
    private static OilLeaker _instance;

    public static OilLeaker instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<OilLeaker>();
            }
            return _instance;
        }
    }

    public bool FireOnOff;
    public bool Leaking;
    public int LeakHealth = 40;
    public float LeakInterval = 0.5f;

    private DynamicPool oilPool;
    private float leakTimer;

    void Start()
    {
        oilPool = GameObject.Find("OilLeakPool").GetComponent<DynamicPool>();
    }

    void Update()
    {
        if (GameManager.IsPaused || GameManager.IsDead)
        {
            return;
        }

        // With a LeakHealth of 40, health of 39 starts the leak. Leaking makes sure the smoke
        // starts only once.
        if (!Leaking && CarHealth.instance.Health < LeakHealth)
        {
            Leaking = true;
            Car.instance.CarParticleManager.PlayOilSmoke(true);
        }

        if (Leaking)
        {
            leakTimer += Time.deltaTime;
            // With a LeakInterval of 0.5, a blob drops about twice a second. If the pool is empty,
            // that drop is lost, because the timer is reset anyway.
            if (leakTimer >= LeakInterval)
            {
                leakTimer = 0f;
                GameObject oil = oilPool.nextThing;
                if (oil != null)
                {
                    Vector3 spot = Car.instance.CarParticleManager.OilSmokeSpot.position;
                    // Only x and y follow the smoke spot, and the blob keeps its own z.
                    oil.transform.position = new Vector3(spot.x, spot.y, oil.transform.position.z);
                }
            }
        }
    }
}
