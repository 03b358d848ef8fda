/*
 * Tracks one wheel's health and turns hits into visible wear or a detached tire. A collision with
 * an object that shares the tire's tag, or a call to ExternalDamageDealer, sets the breaking flag
 * and starts WheelDamageDealer. After a short delay, WheelDamageDealer lowers Health, steps the
 * tire through the TireGraphics damage rows, may fling the hubcap and may call ReleaseTire. Only
 * resetBreaking clears the flag, so hits that arrive while it is set are ignored. Start must run
 * before any damage, because it caches the tire's renderer, collider, graphics and tag.
 */
using UnityEngine;
using System.Collections;

public class TireBreaker : MonoBehaviour {

    /// <summary>
    /// Set when a damage pass is scheduled and cleared by resetBreaking; while it is true, new hits
    /// deal no damage.
    /// </summary>
    private bool breaking;
    private bool hubcapReleased;
    /// <summary>
    /// Index of the last applied damage row; it only grows, so earlier rows are never applied
    /// again.
    /// </summary>
    private int currentPartIndex;
    private int partsCount;

    public GameObject tire;
    public GameObject hubcapPrefab;
    /// <summary>
    /// Hits above this deal damage; hits above DestructionLimit plus BadDestructionLimitOffset (15
    /// + 40 = 55 by default) also release the tire.
    /// </summary>
    public int DestructionLimit = 15;
    public int BadDestructionLimitOffset = 40;
    public float DestructionWait = 0.1f;

    private TireGraphics tireSprites;
    private SpriteRenderer spriteRenderer;
    private CircleCollider2D wheelCollider;
    private string tireTagToCollider;

    public float Health = 100;
    public float DamageDivider = 1;
    public float GoodLandingDamageDivider = 4.5f;
    private BrokenPartDispenser partDispenser;
    public delegate void ShocksEvent(float force);
    public static event ShocksEvent OnShocksHit;

    private SpriteRenderer loosingObjectSprite;

    void Start() {
        spriteRenderer = tire.GetComponent<SpriteRenderer>();
        wheelCollider = tire.GetComponent<CircleCollider2D>();
        tireSprites = tire.GetComponent<TireGraphics>();
        tireTagToCollider = tire.tag;
        partDispenser = GetComponent<BrokenPartDispenser>();
        partsCount = tireSprites.WheelVariations.Length;
    }
    public void ExternalDamageDealer(float damage)
    {
        if (!breaking)
        {
            breaking = true;
            // Clears the guard after half of DestructionWait; WheelDamageDealer schedules its own
            // reset as well.
            StartCoroutine(resetBreaking(DestructionWait / 2));
            StartCoroutine(WheelDamageDealer(damage, 0.035f, false));
        }
    }
    void OnCollisionEnter2D(Collision2D collision) {
        if (collision.collider.tag == tireTagToCollider) {
            if(!BoosterHandler.immortalityShortTerm && !Car.instance.perfectLanding)
            {
                // Impact speed minus the booster reduction: a hit at 50 with a reducer of 10 gives
                // 40, which deals damage but stays below the default release threshold of 55.
                float damage = collision.relativeVelocity.magnitude - BoosterHandler.damageReducer;
                OnShocksHit(damage);
                if (!breaking && damage > DestructionLimit)
                {
                    breaking = true;
                    if (damage > (DestructionLimit + BadDestructionLimitOffset))
                    {
                        StartCoroutine(WheelDamageDealer(damage, 0.035f, true));
                    }
                    else
                    {
                        StartCoroutine(WheelDamageDealer(damage, 0.035f, false));
                    }
                }
            }
        }
    }

    IEnumerator WheelDamageDealer(float damage, float delayTime, bool releaseTire) {
        yield return new WaitForSeconds(delayTime);
        StartCoroutine(resetBreaking(DestructionWait));
        // With both tires on the ground the landing counts as soft: damage is divided by 4.5 and
        // release is cancelled, so 45 becomes 10.
        if(CarInfo.rearTireLanded && CarInfo.frontTireLanded) {
            damage /= GoodLandingDamageDivider;
            releaseTire = false;
        }
        Health -= damage / DamageDivider;

        if (GameManager.IsDashboardBought)
        {
            FindObjectOfType<DashboardManager>().PartStatusUpdater(tire.gameObject.tag, Health);
        }

        if (Health >= 0) {
            // Every row from currentPartIndex whose threshold exceeds Health is applied in turn,
            // so the highest-index match is the one left showing; a hubcap release is tried on
            // each match until one succeeds.
            for (int i = currentPartIndex; i < partsCount; i++) {
                if (Health < tireSprites.WheelVariations[i].damage) {
                    currentPartIndex = i;
                    spriteRenderer.sprite = tireSprites.WheelVariations[currentPartIndex].sprite;
                    JointBreaker.instance.TranslateJointAnchor(tireSprites.WheelVariations[currentPartIndex].JointAnchor, tireTagToCollider);
                    wheelCollider.radius = tireSprites.WheelVariations[currentPartIndex].colliderRadius;
                    if (!hubcapReleased) {
                        ReleaseHubcap();
                    }
                }
            }
            if (releaseTire) {
                ReleaseTire();
            }
        }
        else {
            // Negative health always detaches the tire, even when releaseTire is false.
            ReleaseTire();
        }
        if (partDispenser) {
            // Receives the damage after any landing reduction but before DamageDivider is applied.
            partDispenser.SpawnBrokenPart(damage, transform.position, true);
        }
    }

    public void ReleaseTire() {
        if (tire) {
            JointBreaker.instance.DisableJoint(tireTagToCollider);
            // Unparenting lets the tire move freely once its joint is disabled; the collider
            // disabled below belongs to this object, not to the tire.
            tire.transform.parent = null;
            var collider = GetComponent<CircleCollider2D>();
            collider.enabled = false;

            if(MotorBreaker.instance.Fireing)
            {
                tire.GetComponent<Tire>().IgniteFire();
            }
        }
    }

    private void ReleaseHubcap()
    {
        // Fires only for rows that allow it, and then only about half the time.
        if (tireSprites.WheelVariations[currentPartIndex].releaseHubcap && Random.value>0.5){

            GameObject hubcap = Instantiate(hubcapPrefab, tire.transform.position, Quaternion.identity);
            hubcap.GetComponent<SpriteRenderer>().sprite = tire.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite;
            tire.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;

            Rigidbody2D rg = hubcap.GetComponent<Rigidbody2D>();

            Vector2 dir = Vector2.right * Random.Range(0.1f, 2f) + Vector2.up * Random.Range(0.9f, 1.1f);

            // Scaling by the tire's horizontal velocity sends the hubcap the way the car moves; at
            // zero velocity no impulse is applied.
            dir *= rg.mass * tire.GetComponent<Rigidbody2D>().velocity.x;

            rg.AddForce(dir, ForceMode2D.Impulse);
            rg.AddTorque(Random.Range(-10, -20) * tire.GetComponent<Rigidbody2D>().velocity.x);
            hubcapReleased = true;
            loosingObjectSprite = hubcap.GetComponentInChildren<SpriteRenderer>();
        }
    }
    IEnumerator resetBreaking(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        breaking = false;    
    }
}
