/*
 * Runs a physics-driven goalie. It keeps itself upright with periodic torque kicks, sticks to
 * obstacles it touches, and raises a static sound event when a player or AI car strikes it hard.
 */
using Bellaria.FMOD;
using UnityEngine;

public class Goalie : MonoBehaviour
{
    public delegate void PlayerHit(BellariaSound sound, float soundParameter);

    public static event PlayerHit OnHitSound;

    [FMODUnity.EventRef]
    public string hitSound;

    private BellariaSound soundi;

    private Rigidbody2D rb;

    public void OnEnable()
    {
        rb = GetComponent<Rigidbody2D>();
        // A low centre of mass helps it settle upright.
        rb.centerOfMass = new Vector2(0, -1);

        // The torque kicks start after 5 seconds and repeat every 0.8 seconds until the goalie is
        // disabled.
        InvokeRepeating("pomputa", 5, 0.8f);
    }

    void OnDisable()
    {
        CancelInvoke("pomputa");
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("obstacle"))
        {
            // Each obstacle it touches adds another joint, which breaks at a force of 150 or a
            // torque of 200.
            var joint = gameObject.AddComponent<FixedJoint2D>();

            joint.breakForce = 150;
            joint.breakTorque = 200;

            joint.connectedBody = collision.GetComponent<Rigidbody2D>();
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.root.CompareTag("Car Container") || collision.transform.root.CompareTag("AiCarContainer"))
            if (collision.relativeVelocity.sqrMagnitude > 8000)
			    if(hitSound!=string.Empty)
			    {
				    soundi = new BellariaSound(hitSound, "sex", false);
				    OnHitSound(soundi, 0);
			    }
    }

    void pomputa()
    {
        var rotation = transform.eulerAngles.z;

        // The z angle runs from 0 to 360. A tilt of 20 to 100 degrees is pushed back with -18, and
        // 290 to 360 degrees with +18. Any other angle gets a random whole-number kick from -15 to
        // 14.
        if (rotation > 20 && rotation < 100)
            rb.AddTorque(-18, ForceMode2D.Impulse);
        else if (rotation > 290 && rotation < 360)
            rb.AddTorque(18, ForceMode2D.Impulse);
        else
            rb.AddTorque(Random.Range(-15, 15), ForceMode2D.Impulse);
    }
}
