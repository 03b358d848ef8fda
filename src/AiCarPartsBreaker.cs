/*
 * Breaks a car part in stages when it strikes terrain hard enough. A terrain hit whose relative
 * speed exceeds DestructionLimit counts as damage: it raises the static OnCarPart event and lowers
 * Health. It then swaps the part's sprite, and its first child's coloured sprite, to the variation
 * whose damage threshold sits nearest above the new Health, and eases the circle collider toward
 * that variation's size. The same hit asks a BrokenPartDispenser for a broken part and flings
 * pooled wreckage. Start must run first, because it caches the components, the pool and partsCount
 * that every later step reads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AiCarPartsBreaker : MonoBehaviour
{
    public delegate void CarPartEventHandler(float force);
    /// <summary>
    /// Static, so each subscriber hears hits from every car carrying this component, with the
    /// impact speed as the force.
    /// </summary>
    public static event CarPartEventHandler OnCarPart;
    public bool SpawnParticles;
    private Transform myTransform;
    DynamicPool WreckagePool;
    bool spawningWreckages = false;

    /// <summary>
    /// Minimum relative impact speed that counts as damage; slower terrain contacts are ignored.
    /// </summary>
    public int DestructionLimit = 15;
    public float DestructionWait = .1f;
    /// <summary>
    /// Index into PartVariations of the sprite currently shown.
    /// </summary>
    int currentPartIndex = 0;
    int partsCount = 0;
    CarPartsGraphics partGraphics;
    SpriteRenderer spriteRenderer;
    CarPartsGraphics coloredPartGraphics;
    SpriteRenderer coloredSpriteRenderer;
    CircleCollider2D damageCollider;
    BrokenPartDispenser partDispenser;
    AiCarBody carBody;
    GameObject wreckageGO;
    Rigidbody2D wreckageRB;
    [Space(10)]
    public float Health = 100;
    Vector2 CollisionPosition = new Vector2(0, 0);

    void Start()
    {
        myTransform = transform;
        // The pool is looked up by scene object name; if no such object exists, GetComponent is
        // called on null and throws.
        if (WreckagePool == null)
        {
            WreckagePool = GameObject.Find("FlyingWreckagePartsPool").GetComponent<DynamicPool>();
        }
        if (Health > 100)
        {
            Debug.Log("HEALTH EI SAA OLLA YLI 100!");
        }
        damageCollider = GetComponent<CircleCollider2D>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        partGraphics = GetComponent<CarPartsGraphics>();
        partDispenser = GetComponent<BrokenPartDispenser>();
        if (transform.childCount > 0)
        {
            coloredPartGraphics = transform.GetChild(0).GetComponent<CarPartsGraphics>();
            coloredSpriteRenderer = transform.GetChild(0).GetComponent<SpriteRenderer>();
        }
        // Without CarPartsGraphics, partsCount stays 0, so UpdateGraphics changes nothing.
        if (partGraphics)
        {
            partsCount = partGraphics.PartVariations.Length;
        }
        // Particles need AiCarBody, so the flag is turned off rather than failing later in
        // DamageDealer.
        if (SpawnParticles)
        {
            carBody = GetComponent<AiCarBody>();
            if (carBody == null)
            {
                SpawnParticles = false;
            }
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("terrain"))
        {
            float damage = collision.relativeVelocity.magnitude;
            if (damage > DestructionLimit)
            {
                if (OnCarPart != null)
                {
                    OnCarPart(damage);
                }
                // Only the first contact point is used as the hit position.
                CollisionPosition = collision.contacts[0].point;

                DamageDealer(damage, CollisionPosition);
            }
        }
    }

    void DamageDealer(float damage, Vector2 collisionPosition)
    {
        Health -= damage;

        // A hit that takes Health below zero clamps it to 0 and still updates the graphics, but
        // plays no particles.
        if (Health >= 0)
        {
            UpdateGraphics(true, true, collisionPosition);
            if (SpawnParticles)
            {
                carBody.AiParticlePlayer(collisionPosition);
            }
        }
        else
        {
            Health = 0;
            UpdateGraphics(true, true, collisionPosition);

        }
        if (partDispenser)
        {
            partDispenser.SpawnBrokenPart(damage, collisionPosition, true);

            // With the default DestructionLimit of 15, every hit that reaches here is above 10.
            if (damage > 10)
            {
                SpawnWreckageParts(damage);

            }

        }
    }

    void SpawnWreckageParts(float hit)
    {
        if (hit > 100)
        {
            hit = 100;
        }
        // The loop runs howMany + 1 times, so hit 20 gives 1 piece, hit 70 gives 3, and hit 100 or
        // more gives 4.
        int howMany = (int)(hit / 33);

        for (int i = 0; i <= howMany; i++)
        {
            wreckageGO = WreckagePool.nextThing;

            // An empty pool yields null, and that piece is skipped.
            if (wreckageGO != null)
            {
                wreckageGO.transform.position = myTransform.position;
                wreckageRB = wreckageGO.GetComponent<Rigidbody2D>();
                // Sideways push is 9 to 27 units; upward push scales with the clamped hit, e.g. 28
                // to 49 for hit 70.
                Vector2 thrust = (Vector2.right * 30 * Random.Range(0.3f, 0.9f)) + (Vector2.up * hit * (Random.Range(0.4f, 0.7f)));
                wreckageRB.AddForce(thrust, ForceMode2D.Impulse);
            }
        }
    }

    public void UpdateGraphics(bool breakCar, bool checkIfUnderGround, Vector2 collisionPosition)
    {
        // Only thresholds less than 100 above Health can be chosen. With thresholds 100, 70 and 40
        // and Health 55, the gaps are 45 and 15, and 40 is skipped, so index 1 wins. If Health is
        // at or above every threshold, nothing changes.
        float nearestDifference = 100;
        if (breakCar)
        {
            int partStep;
            for (int i = 0; i < partsCount; i++)
            {
                partStep = partGraphics.PartVariations[i].damage;
                if (Health < partStep)
                {
                    if (nearestDifference > partStep - Health)
                    {
                        nearestDifference = partStep - Health;
                        currentPartIndex = i;
                        spriteRenderer.sprite = partGraphics.PartVariations[currentPartIndex].sprite;
                        if (transform.childCount > 0)
                        {
                            coloredSpriteRenderer.sprite = coloredPartGraphics.PartVariations[currentPartIndex].sprite;
                        }
                        // Each nearer candidate found during the scan starts its own collider
                        // transition from the collider's current size.
                        StartCoroutine(ColliderVitutus(damageCollider.radius, partGraphics.PartVariations[currentPartIndex].colliderRadius, damageCollider.offset, partGraphics.PartVariations[currentPartIndex].colliderOffset));
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i < partsCount; i++)
            {
                // This path shows variation 0 and sets Health back to 100, leaving
                // currentPartIndex at the last index.
                currentPartIndex = i;

                spriteRenderer.sprite = partGraphics.PartVariations[0].sprite;
                if (transform.childCount > 0)
                {
                    coloredSpriteRenderer.sprite = coloredPartGraphics.PartVariations[0].sprite;
                }
                StartCoroutine(ColliderVitutus(damageCollider.radius, partGraphics.PartVariations[0].colliderRadius, damageCollider.offset, partGraphics.PartVariations[0].colliderOffset));
            }
            Health = 100;
        }
    }

    /// <summary>
    /// Lerps the collider radius and offset from start to target over DestructionWait seconds, one
    /// step per frame, and ends on the target. If DestructionWait is 0 or less, it takes the target at once.
    /// </summary>
    IEnumerator ColliderVitutus(float startRadius, float targetRadius, Vector2 startOffset, Vector2 targetOffset)
    {
        float timex = 0;
        float currentTime = 0f;
        float radius = 0;

        while (currentTime < DestructionWait)
        {
            // Fraction of the wait elapsed, e.g. 0.05 s of a 0.1 s wait lerps halfway.
            timex = currentTime / DestructionWait;
            radius = Mathf.Lerp(startRadius, targetRadius, timex);
            Vector2 offsetPos = Vector2.Lerp(startOffset, targetOffset, timex);

            damageCollider.radius = radius;
            damageCollider.offset = offsetPos;

            currentTime += Time.deltaTime;
            yield return null;
        }
        // The loop stops before the fraction reaches 1, so the target is set exactly here.
        damageCollider.radius = targetRadius;
        damageCollider.offset = targetOffset;
    }

    void CheckIfUnderGround(Vector2 collisionPosition)
    {
        print(transform.position + " " + damageCollider.transform.position + " " + collisionPosition);
        // Casts straight up from the contact point; the vector gives only the direction.
        RaycastHit2D hit = Physics2D.Raycast(collisionPosition, (Vector2.up * 10));
        Debug.DrawRay(collisionPosition, (Vector2.up * 10), Color.green, 10);
        if (hit.collider != null)
        {
            // A terrain hit above the contact point means the contact lies below the terrain
            // surface.
            if (hit.collider.gameObject.name == "New Terrain2D" || hit.collider.CompareTag("terrain"))
            {
                Debug.DrawRay(collisionPosition, Vector2.up, Color.red, 10);
                print("LÄPI MAASTA " + hit.collider.gameObject.name);
            }
        }

    }
    IEnumerator resetWreckageSpawning(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        // Clears the flag only after the given delay.
        spawningWreckages = false;
        yield break;
    }
}
