/*
 * Reacts to an NPC car's collisions. Hard hits from the player's car raise OnNpcHit, throw a
 * pooled wreckage part and knock the NPC body back; lighter contacts start a screech that
 * OnCollisionExit2D stops; bumps from other AI cars push it away. Each effect is throttled by a
 * bool that a coroutine clears after a short delay. Start keeps the component active only while an
 * event is running.
 */
using System;
using System.Collections;
using UnityEngine;

public class NPCPlayerCollider : MonoBehaviour {
    public delegate void NpcHitEventHandler(float force);
    public delegate void NpcScreechEventHandler(bool play);

    public static event NpcHitEventHandler OnNpcHit;
    public static event NpcScreechEventHandler OnNPCScreech;

    DynamicPool WreckagePool;

    GameObject wreckageGO;
    Rigidbody2D wreckageRB;

    bool throwingWreckages;
    bool metalScrachingPlayer;

    bool colliderImpulseOngoing;

    Rigidbody2D rigidb;

    void Start() {
        // The rigidbody may sit anywhere under the same root, so the search starts from the top.
        // When none is found, the knock-back steps are skipped.
        rigidb = transform.root.GetComponentInChildren<Rigidbody2D>();

        if (WreckagePool == null) {
            WreckagePool = GameObject.Find("FlyingWreckagePartsPool").GetComponent<DynamicPool>();
        }

        if (GameInfo.EventGoingOn) {
            enabled = true;
            gameObject.SetActive(true);
        } else {
            enabled = false;
            gameObject.SetActive(false);
        }
    }

    void OnCollisionEnter2D(Collision2D collision) {
        if (collision.transform.root.CompareTag("Car Container")) {
            // Relative speed decides the response: above 25 is a crash, above 3 up to 25 is
            // scraping, and anything lower does nothing. For example, a speed of 30 raises
            // OnNpcHit(30) and pushes the NPC by normal*30 plus up*30.
            float hit = collision.relativeVelocity.magnitude;

            if (hit > 25f) {
                // Wreckage is thrown only when OnNpcHit has subscribers, and the flag limits it to
                // one part per 0.2 seconds.
                if (OnNpcHit != null) {
                    OnNpcHit(hit);

                    if (!throwingWreckages) {
                        throwingWreckages = true;
                        SpawnWreckageParts(hit, collision.contacts[0].point);
                        StartCoroutine(resetWreckageBool(0.2f));
                    }
                }

                if (rigidb) {
                    // impulse on npc vehicle to be able to create imapct visuals
                    if (!colliderImpulseOngoing) {
                        colliderImpulseOngoing = true;
                        rigidb.AddForce(collision.contacts[0].normal * hit + Vector2.up * hit, ForceMode2D.Impulse);

                        StartCoroutine(resetColliderImpulseOngoing(0.5f));
                    }
                }
            }

            // sparkles near crash zone
            else if (hit > 3f) {
                if (!metalScrachingPlayer) {
                    metalScrachingPlayer = true;
                    OnNPCScreech(true);
                }
            }
        } else {
            // Bumps from a different AI car, never from this car's own root, push it 30 units
            // along the contact normal at most once per 0.3 seconds.
            if (!colliderImpulseOngoing && collision.transform.root.CompareTag("AiCarContainer") && collision.transform.root.GetInstanceID() != transform.root.GetInstanceID()) {
                if (rigidb) {
                    colliderImpulseOngoing = true;
                    rigidb.AddForce(collision.contacts[0].normal * 30f, ForceMode2D.Impulse);

                    StartCoroutine(resetColliderImpulseOngoing(0.3f));
                }
            }
        }
    }

    IEnumerator resetColliderImpulseOngoing(float seconds) {
        yield return new WaitForSeconds(seconds);

        colliderImpulseOngoing = false;
    }

    void OnCollisionExit2D(Collision2D coll) {
        if (metalScrachingPlayer && coll.transform.root.CompareTag("Car Container")) {
            metalScrachingPlayer = false;
            OnNPCScreech(false);
        }
    }

    void SpawnWreckageParts(float hit, Vector2 collisionPosition) {
        wreckageGO = WreckagePool.nextThing;

        if (wreckageGO != null) {
            wreckageGO.transform.position = collisionPosition;
            wreckageRB = wreckageGO.GetComponent<Rigidbody2D>();

            // The force points straight up and is scaled by a random 0.1 to 0.3 of the hit, so a
            // hit of 30 gives an impulse between 3 and 9.
            Vector2 force = Vector2.up * hit * UnityEngine.Random.Range(0.1f, 0.3f);

            wreckageRB.AddForce(force, ForceMode2D.Impulse);
        }
    }

    IEnumerator resetWreckageBool(float seconds) {
        yield return new WaitForSeconds(seconds);

        throwingWreckages = false;
    }
}
