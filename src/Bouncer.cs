/*
 * Damages the car and pushes its body for every physics step in which a car rigidbody stays in
 * contact.
 */
using UnityEngine;

public class Bouncer : MonoBehaviour
{
    private Vector2 force;

    public void OnCollisionStay2D(Collision2D collision)
    {


        if (collision.transform.root.CompareTag("Car Container") && !collision.transform.CompareTag("prizeMagnetArea") && collision.transform.GetComponent<Rigidbody2D>())
        {

            CarHealth.instance.BreakVitalCarParts(50f);
            CarHealth.instance.BreakWheels(10f);
            // The push grows with height: at y = 2 the force is (10, -6), and it is applied again
            // on each stay callback.
            force = Vector2.down * collision.transform.position.y * 3f + Vector2.right * collision.transform.position.y * 5;
            collision.transform.GetComponent<Rigidbody2D>().AddForce(force, ForceMode2D.Force);


        }
    }
}
