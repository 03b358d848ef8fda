/*
 * Drives a burning oil fire. Start caches the full flame and smoke sizes, a poll every 0.1 s waits
 * for the car to come within 400 units, and then the flames are resized from flameHealth every
 * 0.08 s. Leaving a water trigger also resizes them, and at zero health the fire, its collider and
 * the figure's animation end.
 */
using System.Collections;
using UnityEngine;

public class OilFire : MonoBehaviour {
    public GameObject flames;
    public float flameHealth = 100f;
    float flameBurningTime = 2f;
    float flameHealthMAX = 100f;

    ParticleSystem smokeParticle;
    float smokeFullSize;

    float fireFullSize;
    float fireFullLifetime;

    float FlameIncInterval = 0.08f;
    float IgnitionDistance = 400f;

    //Invoke variable
    float interval;

    bool flameAlive = true;
    bool soundPlaying;

    Transform Car {
        get;
        set;
    }

    void Start() {
        GetComponent<Collider2D>().enabled = true;

        Car = FindObjectOfType<Car>().transform;

        interval = FlameIncInterval;

        // full size
        fireFullSize = flames.GetComponent<ParticleSystem>().startSize;
        fireFullLifetime = flames.GetComponent<ParticleSystem>().startLifetime;

        smokeFullSize = flames.transform.FindChild("Smoke").GetComponent<ParticleSystem>().startSize;
        smokeParticle = flames.transform.FindChild("Smoke").GetComponent<ParticleSystem>();

        if (flameHealthMAX == 0)
            flameHealthMAX = flameHealth;

        InvokeRepeating("CheckCarDistance", 1f, 0.1f);
    }

    void CheckCarDistance() {
        // The gap is not taken as an absolute value, so a fire already behind the car also passes
        // this test.
        if (transform.position.x - Car.position.x < IgnitionDistance) {
            CancelInvoke("CheckCarDistance");

            transform.hasChanged = false;

            UpdateFlameSize();

            // Cancelling first keeps a second call from stacking another repeating resize.
            CancelInvoke("IncreaseFlame");
            InvokeRepeating("IncreaseFlame", 0f, interval);
        }
    }

    void IncreaseFlame() {
        if (flameAlive) {
            if (flameHealth < flameHealthMAX) {
                UpdateFlameSize();
            }
        } else {
            CancelInvoke("IncreaseFlame");
        }
    }

    void UpdateFlameSize() {
        // Mathf.Lerp clamps t to the range 0 to 1, so health at or below zero gives the minimum
        // sizes. At health 50 the flame is 0.6 of full size with half its lifetime, and the smoke
        // is 0.625 of full size.
        float t = flameHealth / flameHealthMAX;
        float lerp = Mathf.Lerp(fireFullSize / 5, fireFullSize, t);

        flames.GetComponent<ParticleSystem>().startSize = lerp;

        t = flameHealth / flameHealthMAX;
        lerp = Mathf.Lerp(0f, fireFullLifetime, t);

        flames.GetComponent<ParticleSystem>().startLifetime = lerp;

        t = flameHealth / flameHealthMAX;
        lerp = Mathf.Lerp(smokeFullSize / 4, smokeFullSize, t);

        smokeParticle.startSize = lerp;
    }

    void OnTriggerExit2D(Collider2D coll) {
        if (coll.gameObject.CompareTag("water") && flameAlive) {
            UpdateFlameSize();

            if (!soundPlaying) {
                soundPlaying = true;
                // The flag blocks new SoundWait runs until 0.15 s have passed.
                StartCoroutine("SoundWait", 0.15f);
            }

            // finish for flames
            if (flameHealth <= 0f) {
                flameAlive = false;

                flames.SetActive(false);

                GetComponent<Collider2D>().enabled = false;

                transform.FindChild("Dude").GetComponentInChildren<Animator>().SetTrigger("Kill");
            }
        }
    }

    IEnumerator SoundWait(float seconds) {
        yield return new WaitForSeconds(seconds);

        soundPlaying = false;
    }
}
