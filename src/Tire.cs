/*
 * Tracks whether one wheel of the player's car is off the ground and writes the result into shared
 * static CarInfo flags, choosing the front or rear flags from the tag "front_tire" or "rear_tire".
 * Contact with terrain, terrain objects or AI players clears that wheel's air and wheeling flags.
 * A downward raycast every 0.1 s sets the air flag when ground lies more than 1 unit below, then
 * derives the wheeling flags from the pair. The wheel also spawns an optional fire particle at
 * start and is destroyed once it falls below y = 0.
 */
using UnityEngine;

public class Tire : MonoBehaviour
{
    string currentTire;
    bool inAir = false;

    private static float rearAirTime = 0f;
    private static float frontAirTime = 0f;

    Transform myTransform;

    public GameObject FireParticle;
    bool fireIgnited;

    CircleCollider2D wheelCollider;

    void Start()
    {
        wheelCollider = GetComponent<CircleCollider2D>();
        myTransform = transform;
        // The tag is cached once; a wheel with any other tag matches neither case and only clears
        // CarInfo.isAir on contact.
        currentTire = tag;

        InvokeRepeating("RayCast",0f,0.1f);
        InvokeRepeating("DestroyOutOfUniversum", 1f, 1f);


        if (FireParticle)
        {
            GameObject fire = Instantiate(FireParticle, new Vector2(transform.position.x, transform.position.y),
                Quaternion.identity);
            fire.transform.SetParent(transform);
            fire.name = "SmallFire";
        }

        

    }

    void DestroyOutOfUniversum()
    {
        if (myTransform.position.y < 0)
        {
            Destroy(gameObject);
        }
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
		if (coll.gameObject.CompareTag("terrain") || coll.gameObject.CompareTag("terrainObject") || coll.gameObject.CompareTag("ai_player"))
        {
            // Contact by any one wheel clears isAir for the whole car.
            CarInfo.isAir = false;

            switch (currentTire)
            {
                case "front_tire":
                    frontAirTime = 0f;
                    CarInfo.isWheeling = false;
                    CarInfo.isFrontAir = false;
                    break;
                case "rear_tire":
                    rearAirTime = 0f;
                    CarInfo.isRearWheeling = false;
                    CarInfo.isRearAir = false;
                    break;
            }
        }
    }

    void RayCast()
    {
        // Only the Default and RoadObstacles layers are hit, with no distance limit; if nothing
        // lies below, no flag changes.
        var theRay = Physics2D.Raycast(transform.position, -Vector2.up,float.PositiveInfinity, LayerMask.GetMask("Default","RoadObstacles"));
        if (theRay.collider != null)
        {

			if ((theRay.collider.CompareTag("terrain") || theRay.collider.CompareTag("terrainObject") || theRay.collider.CompareTag("RoadObstacle")))
            {
                var distance = Vector2.Distance(theRay.point, transform.position);

                switch (currentTire)
                {
                    case "front_tire":
                        // The raycast only ever sets an air flag, and only OnCollisionEnter2D
                        // clears it, so a wheel counts as airborne until it touches ground again.
                        if (distance > 1f)
                        {
                            CarInfo.isFrontAir = true;
                        }              
                        break;
                    case "rear_tire":
                        if (distance > 1f)
                        {
                            CarInfo.isRearAir = true;
                        }             
                        break;
                }

                // For example, front airborne with the rear grounded sets isWheeling, and the
                // reverse sets isRearWheeling; both or neither leave them unchanged.
                if (CarInfo.isFrontAir && !CarInfo.isRearAir)
                {
                    CarInfo.isWheeling = true;
                }
                else if (!CarInfo.isFrontAir && CarInfo.isRearAir)
                {
                    CarInfo.isRearWheeling = true;
                }
            }
        }
    }

    public void IgniteFire()
    {
        if (fireIgnited)
            return;

        fireIgnited = true;

        if (FireParticle)
        {
            // Relies on the child named SmallFire created in Start.
            transform.FindChild("SmallFire").GetComponent<ParticleSystem>().Play();
        }
    }
}
