/*
 * Creates this car's particle effects in Awake from prefab fields. Each one is placed at and
 * parented to a named child transform so it moves with the car, and Play methods start or stop
 * them. Oil smoke and fire are created only for cars whose grandparent is not tagged
 * AiCarContainer.
 */
using System;
using UnityEngine;

public class ParticleManager : MonoBehaviour {
    #region Prefabs
    [Header("PREFABS, DRAG THESE")]
    public GameObject Smoke;
    public GameObject Gravel;
    public GameObject BrakeGravel;
    public GameObject Boost;
    public GameObject HitSparkles;
    public GameObject Glass;
    public GameObject Boom;
    public GameObject Fire;
    #endregion
    #region Required Objects
    [Header("TRANSFORMS, DRAG THESE")]
    public Transform OilSmokeSpot;
    public Transform OilFireSpot;
    #endregion
    #region Effects
    //Particles for this car. They are children of the car
    [Header("ACTUAL EFFECTS")]
    public GameObject SmokeParticles;
    public GameObject GravelParticles;
    public GameObject BrakeGravelParticles;
    public GameObject BoostParticles;
    public GameObject HitSparklesParticles;
    public GameObject GlassParticless;
    public GameObject BoomParticles;
    public GameObject FireParticles;

    //Oil effects
    public GameObject OilSmokeParticles;
    public GameObject OilFireParticles;

    #endregion
    #region OTHER VARIABLES
    [Header("CHANGE THESE IF YOU WANT TO")]
    public float BoostStartSize = 5f;
    #endregion 

    void Awake () {
        //Smoke, gravel, brakegravel, boost, boost start size
        SmokeParticles = Instantiate(Smoke, transform.FindChild("Smoke").transform.position, transform.FindChild("Smoke").transform.rotation);
        SmokeParticles.transform.parent = transform.FindChild("Smoke").transform;
        
        GravelParticles = Instantiate(Gravel, transform.FindChild("Gravel").transform.position, transform.FindChild("Gravel").transform.rotation);
        GravelParticles.transform.parent = transform.FindChild("Gravel").transform;

        BrakeGravelParticles = Instantiate(BrakeGravel, transform.FindChild("Brake Gravel").transform.position, transform.FindChild("Brake Gravel").transform.rotation);
        BrakeGravelParticles.transform.parent = transform.FindChild("Brake Gravel").transform;

        BoostParticles = Instantiate(Boost, transform.FindChild("Boost").transform.position, transform.FindChild("Boost").transform.rotation);
        BoostParticles.transform.parent = transform.FindChild("Boost").transform;
        // The size is applied once here, so later changes to BoostStartSize do not reach the
        // running effect.
        BoostParticles.GetComponent<ParticleSystem>().startSize = BoostStartSize;

        HitSparklesParticles = Instantiate(HitSparkles, transform.FindChild("Hit-Sparkles").transform.position, transform.FindChild("Hit-Sparkles").transform.rotation);
        HitSparklesParticles.transform.parent = transform.FindChild("Hit-Sparkles").transform;

        BoomParticles = Instantiate(Boom, transform.FindChild("Boom").transform.position, transform.FindChild("Boom").transform.rotation);
        BoomParticles.transform.parent = transform.FindChild("Boom").transform;

        // This requires the car to have a grandparent. On AI cars the oil fields keep whatever the
        // Inspector holds, and PlayOilSmoke and PlayOilFire use them as they are.
        if (!gameObject.transform.parent.parent.gameObject.tag.Equals("AiCarContainer")) {
            // Oil smoke reuses the exhaust Smoke prefab as a second instance.
            OilSmokeParticles = Instantiate(Smoke, OilSmokeSpot.transform.position, OilSmokeSpot.transform.rotation);
            OilSmokeParticles.transform.parent = OilSmokeSpot.transform;

            OilFireParticles = Instantiate(Fire, OilFireSpot.transform.position, OilFireSpot.transform.rotation);
            OilFireParticles.transform.parent = OilFireSpot.transform;
        }

        // Smoke starts as soon as the car exists; the other effects wait for their Play calls.
        PlaySmoke();
    }

    void Update () {
    }

    #region Play Functions
    public void  PlaySmoke(){
        SmokeParticles.GetComponent<ParticleSystem>().Play();
    }

    public void  PlayGravel(){
        GravelParticles.GetComponent<ParticleSystem>().Play();
    }

    public void  PlayBrakeGravel(){
        BrakeGravelParticles.GetComponent<ParticleSystem>().Play();
    }

    /// <summary>
    /// Boost, oil smoke and oil fire are toggled by a bool, while the other Play methods only start
    /// their effect.
    /// </summary>
    public void PlayBoost (bool play) {
        if (play == false) {
            BoostParticles.GetComponent<ParticleSystem>().Stop();
        } else {
            BoostParticles.GetComponent<ParticleSystem>().Play();
        }
    }

    public void PlayHitSparkles() {
        HitSparklesParticles.GetComponent<ParticleSystem>().Play();
    }

    /// <summary>
    /// GlassParticless is not created in Awake, so this plays whatever object the Inspector
    /// assigned to it.
    /// </summary>
    public void  PlayGlass(){
        GlassParticless.GetComponent<ParticleSystem>().Play();
    }

    public void PlayBoom(){
        BoomParticles.GetComponent<ParticleSystem>().Play();
    }

    public void PlayOilSmoke(bool play) {
        if (play == false) {
            OilSmokeParticles.GetComponent<ParticleSystem>().Stop();
        } else {
            OilSmokeParticles.GetComponent<ParticleSystem>().Play();
        }
    }

    public void PlayOilFire(bool play) {
        if (play == false) {
            OilFireParticles.GetComponent<ParticleSystem>().Stop();
        } else {
            OilFireParticles.GetComponent<ParticleSystem>().Play();
        }
    }
    #endregion
}
