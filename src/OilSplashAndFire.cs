/*
 * Handles one oil drop and its splash. The first instance clones itself as a hidden half-scale
 * spatter; on hitting ground the drop shrinks, shows the spatter, and both disable after a short
 * random delay. When OilLeaker's fire flag is on at enable time, the drop burns and shrinks its
 * flames until health runs out, then vanishes.
 */
using System;
using UnityEngine;

public class OilSplashAndFire : MonoBehaviour {
    public bool oilSpatter;

    GameObject oilSpatterGO;
    Vector3 oilHalfScale;
    Vector3 oilFullScale;

    float fireFullScale;
    float smokeFullScale;

    bool fireOn;

    public ParticleSystem smokeParticle;
    public ParticleSystem fireParticle;

    float flameHealth = 100f;
    float flameHealthMAX = 100f;

    private void Awake() {
        if(smokeParticle == null) {
            smokeParticle = transform.FindChild("Fire/Smoke").GetComponent<ParticleSystem>();
        }

        smokeFullScale = smokeParticle.startSize;

        if (fireParticle == null) {
            fireParticle = transform.FindChild("Fire").GetComponent<ParticleSystem>();
        }

        fireFullScale = fireParticle.startSize;
    }

    void Start() {
        if (!oilSpatter) {
            oilFullScale = transform.localScale;
            oilHalfScale = transform.localScale / 2;

            oilSpatterGO = Instantiate(gameObject);
            oilSpatterGO.transform.parent = transform.parent;
            // Marking the clone as spatter before its Start runs stops it from cloning itself
            // again.
            oilSpatterGO.GetComponent<OilSplashAndFire>().oilSpatter = true;
            oilSpatterGO.transform.localScale = oilHalfScale;
            oilSpatterGO.SetActive(false);
        }
    }

    void Update() {
        if (transform.position.y < 0f && !GameManager.IsPaused) {
            oilVanisher();
        }
    }

    void OnCollisionEnter2D(Collision2D coll) {
        // Burning drops skip the splash and are left to the fire timer.
        if (!fireOn) {
            if (coll.gameObject.CompareTag("terrain") || coll.gameObject.CompareTag("Startpoint") || coll.gameObject.CompareTag("terrainObject")) {
                if (!oilSpatter) {
                    transform.localScale = oilHalfScale;

                    oilSpatterGO.transform.position = transform.position;

                    oilSpatterGO.SetActive(true);

                    CancelInvoke("oilVanisher");

                    Invoke("oilVanisher", UnityEngine.Random.value * 2f);
                } else {
                    CancelInvoke("oilVanisher");

                    Invoke("oilVanisher", UnityEngine.Random.value * 3f);
                }
            }
        }
    }

    public void FireOn() {
        fireParticle.Play();
    }

    public void FireExtinquish() {
        if (flameHealth > 0f) {
            // This runs every 0.08 s after a 1 s delay, so 50 ticks of 2 take full health to zero
            // in about 4 s. At health 50 the flame is 0.6 and the smoke 0.625 of full size.
            flameHealth -= 2f;

            float t = flameHealth / flameHealthMAX;
            float lerp = Mathf.Lerp(fireFullScale / 5, fireFullScale, t);

            fireParticle.startSize = lerp;

            t = flameHealth / flameHealthMAX;
            lerp = Mathf.Lerp(smokeFullScale / 4, smokeFullScale, t);

            smokeParticle.startSize = lerp;
        } else {
            FireOff();

            Invoke("oilVanisher", UnityEngine.Random.Range(0.7f, 1.2f));
        }
    }

    public void FireOff() {
        fireParticle.Stop();
    }

    void oilVanisher() {
        if (!oilSpatter) {
            // Restores the drop's full scale so a reused drop starts at full size.
            transform.localScale = oilFullScale;
        }

        gameObject.SetActive(false);
    }

    void OnEnable() {
        // The fire state is read on every enable and health is refilled, so a reused drop starts
        // its burn again.
        fireOn = OilLeaker.instance.FireOnOff;

        if (fireOn) {
            flameHealth = flameHealthMAX;

            FireOn();

            InvokeRepeating("FireExtinquish", 1f, 0.08f);
        } else {
            FireOff();
        }
    }

    void OnDisable() {
        // Cancels every pending Invoke, including the extinguish repeat and any queued vanish.
        CancelInvoke();
    }
}
