/*
 * Snowball physics. From 2 s on, every 0.1 s, the ball destroys itself once it is below y -50 or
 * its x scale is 0.15 or less. A hit over relative speed 20 makes a still-kinematic ball tell its
 * parent to release every ball. Over 50 the ball shrinks, sprays flakes, resets mass and drag, and
 * may split. Slower terrain contact grows big balls or erodes small ones, and tire contact shrinks
 * the ball with flakes.
 */
using UnityEngine;


public class snowball : MonoBehaviour {
    public GameObject snowFlakes;

    /// <summary>
    /// Set on split copies so that a copy never splits again.
    /// </summary>
    bool spawnedSnow;


    float initialMass;
    float initialDrag;

    Rigidbody2D rb;
    // Use this for initialization
    void Start() {
        GetComponent<Collider2D>().enabled = true; ;
        rb = GetComponent<Rigidbody2D>();

        // Start values restored after a hard hit, undoing the mass and drag gained while rolling.
        initialDrag = rb.drag;
        initialMass = rb.mass;

        InvokeRepeating("KickInBalls", 2, 0.1f);
    }
    void KickInBalls() {
        // Shrinking by 0.1 per contact means a ball at scale 0.2 reaches 0.1 and is removed on the
        // next check.
        if (transform.position.y < -50 || gameObject.transform.localScale.x <= 0.15f) {
            Destroy(gameObject);
        }
    }
    void OnCollisionEnter2D(Collision2D collision) {


        if (collision.relativeVelocity.magnitude > 20) //Osuuko muuhun kuin alueeseen?
        {
            if (rb.isKinematic) {
                // While the ball is still held, the first hard hit frees the whole group through
                // the parent's BreakBalls.
                transform.parent.SendMessage("BreakBalls", collision);
            }
            if (collision.relativeVelocity.magnitude > 50) {
                // Example: scale 1.0 becomes about 0.59; z scale is forced to 0.
                gameObject.transform.localScale = new Vector3(transform.localScale.x / 1.7f, transform.localScale.y / 1.7f, 0);
                GameObject flakes = Instantiate(snowFlakes);
                flakes.transform.position = transform.position;
                flakes.transform.parent = transform;

                flakes.GetComponent<ParticleSystem>().Play();
                rb.drag = initialDrag;
                rb.mass = initialMass;
                // Tested on the shrunken scale: from 0.59 a copy is spawned at about 0.39 and
                // inherits the current velocity.
                if (gameObject.transform.localScale.x > 0.3f && !spawnedSnow) {
                    GameObject splitBall = Instantiate(gameObject, transform.position, transform.rotation);
                    splitBall.GetComponent<snowball>().spawnedSnow = true;
                    splitBall.transform.parent = gameObject.transform.parent;
                    splitBall.GetComponent<Rigidbody2D>().velocity = rb.velocity;
                    splitBall.transform.localScale = new Vector3(transform.localScale.x / 1.5f, transform.localScale.y / 1.5f, 0);
                }
            }
        } else if (string.Compare("New Terrain2D", collision.transform.root.gameObject.name) == 0) {

            // With equal x and y and a z of 0 this means x below 0.5; for example 0.4 drops to
            // 0.3.
            if (transform.localScale.sqrMagnitude < 0.5f) //Pienempikö koko kuin 0.5?
            {
                transform.localScale -= new Vector3(0.1f, 0.1f, 0);
            } else if (transform.localScale.x < 5) {
                transform.localScale += new Vector3(0.05f, 0.05f, 0);
                rb.mass = rb.mass + rb.mass / 60;
                rb.drag = rb.drag + rb.drag / 80;
            }
        }
        else if (string.Compare("Front Tire", collision.transform.name) == 0 || string.Compare("Rear Tire", collision.transform.name) == 0)
        {
            GameObject flakes = Instantiate(snowFlakes);
            flakes.transform.position = transform.position;
            flakes.transform.parent = transform;

            flakes.GetComponent<ParticleSystem>().Play();


            // Example: scale 0.9 becomes 0.6.
            gameObject.transform.localScale = new Vector3(transform.localScale.x / 1.5f, transform.localScale.y / 1.5f, 0);
        }

    }
}
