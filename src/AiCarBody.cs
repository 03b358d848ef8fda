/*
 * Tracks whether an AI car's body is airborne and reacts to its collisions. Start finds the root's
 * Rigidbody2D and AiCarInfo and, unless OnlyParticleSpawner is set, polls RayCast every 0.5
 * seconds, while Update adds up bodyAirTime when the game is not paused. Terrain contact resets
 * that time and clears isAir and isBodyAir on the shared AiCarInfo. RayCast sets isBodyAir again
 * once the car is far enough off the ground. Contact with another AI car's root gives a single
 * impulse, locked out for half a second by a coroutine.
 */
using UnityEngine;
using System.Collections;

public class AiCarBody : MonoBehaviour
{
    private float bodyAirTime;

    private Transform myTransform;
    private RaycastHit2D[] hits;

    private Rigidbody2D rigidb;
    private AiCarInfo myAiCarInfo;

    /// <summary>
    /// Set while a push is pending, so repeated contacts inside the 0.5-second window add no
    /// further impulse; ResetColliderImpulseOngoing clears it.
    /// </summary>
    private bool colliderImpulseOngoing;

    public bool OnlyParticleSpawner;
    public ParticleSystem HitParticle;
    public ParticleManager AiParticleManager;
    void Start()
    {
        this.myTransform = this.gameObject.transform;
        rigidb = this.gameObject.transform.root.GetComponentInChildren<Rigidbody2D>();
        if (!this.OnlyParticleSpawner) { InvokeRepeating("RayCast", 0f, 0.5f); }
        myAiCarInfo = this.gameObject.transform.root.GetComponentInChildren<AiCarInfo>();
    }

    void Update()
    {
        if (!GameManager.IsPaused && !this.OnlyParticleSpawner)
        {
            bodyAirTime += Time.deltaTime;
        }
    }


    void OnCollisionEnter2D(Collision2D coll)
    {
        if (!this.OnlyParticleSpawner)
        {
            if (coll.gameObject.tag == "terrain" || coll.gameObject.tag == "terrainObject")
            {
                bodyAirTime = 0;
                myAiCarInfo.isAir = false;
                myAiCarInfo.isBodyAir = false;

                // Sparks need an x velocity above 30, so a landing at 25, or any leftward motion,
                // plays none.
                if (rigidb.velocity.x > 30)
                {
                    AiParticlePlayer(coll.contacts[0].point);
                }
            }
            else if (!colliderImpulseOngoing && coll.transform.root.CompareTag("AiCarContainer") && coll.transform.root.GetInstanceID() != this.gameObject.transform.root.GetInstanceID() && rigidb)
            {
                colliderImpulseOngoing = true;
                // An impulse of 90 along the first contact's normal, applied once per lockout
                // window.
                rigidb.AddForce(coll.contacts[0].normal * 90f, ForceMode2D.Impulse);
                StartCoroutine(ResetColliderImpulseOngoing(0.5f));
            }
        }
    }

    private IEnumerator ResetColliderImpulseOngoing(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        this.colliderImpulseOngoing = false;
    }

    public void AiParticlePlayer(Vector2 position)
    {
        // Moves the sparkle system of AiCar.instance's particle manager to the hit point and plays
        // it there.
        AiCar.instance.AiParticleManager.HitSparklesParticles.transform.position = position;
        AiCar.instance.AiParticleManager.PlayHitSparkles();
    }

    void RayCast()
    {
        hits = Physics2D.RaycastAll(myTransform.position, Vector2.down);
        for (int i = 0; i < hits.Length; i++) //iterates through the arrays
        {
            if (hits[i].collider != null)
            {
                if (hits[i].collider.tag == "terrain" || hits[i].collider.tag == "terrainObject")
                {
                    float distanceBetween = Vector2.Distance(hits[i].point, myTransform.position);
                    // Both the 1.5-unit gap and over 0.05 seconds since the last terrain contact
                    // are needed, e.g. ground 2 units below after 0.1 seconds sets the flag. Only
                    // OnCollisionEnter2D clears it.
                    if (distanceBetween > 1.5f && bodyAirTime > 0.05f) { myAiCarInfo.isBodyAir = true; }
                }
            }
        }
    }
}
