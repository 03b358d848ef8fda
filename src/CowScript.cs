/*
 * Cow prop that bounces away when hit by the player or an AI car. A timer loop started by initCow
 * nudges it upright or sends it walking while it is on the terrain. OnDisable stops the loop and
 * resets the centre of mass, so initCow must be called again after re-enabling.
 */
using UnityEngine;
using System.Collections;

public class CowScript : MonoBehaviour
{
	private Rigidbody2D rb;
	private bool onGround;
    private bool impulseGiven;

    public void initCow() {
        if (!rb)
        {
			rb = GetComponent<Rigidbody2D>();
		}
		// A lowered centre of mass helps the cow stay upright. OnDisable resets it, so each init sets it.
		rb.centerOfMass = new Vector2(0f, -0.8f);
		// Starts the pomputa loop, which reschedules itself.
		Invoke("pomputa", 5f);
    }

	void OnCollisionEnter2D(Collision2D collision)
	{
		if (enabled) {
			if (collision.gameObject.tag == "Player" || collision.gameObject.tag == "ai_player") {
				if (!impulseGiven) {
					// Example: a relative x speed of 10 is clamped up to 30, giving a right
					// impulse of 15×0.2..1 and an up impulse of 42. The flag blocks another
					// impulse for 0.1–0.5 s.
					float impulseValue = Mathf.Clamp (Mathf.Abs (collision.relativeVelocity.x), 30, 60);
					if (rb) {
						rb.AddForce (Vector2.right * impulseValue / 2 * Random.Range (0.2f, 1f) + Vector2.up * impulseValue * 1.4f, ForceMode2D.Impulse);
						impulseGiven = true;
						StartCoroutine (resetImpulseTimer (Random.Range (0.1f, 0.5f)));
					} else {
						// If the body was not cached yet, this hit gives no impulse but caches it
						// for the next one.
						rb = GetComponent<Rigidbody2D> ();
					}

				}
			}
		}
	}

    IEnumerator resetImpulseTimer (float seconds)
    {
        yield return new WaitForSeconds (seconds);
        impulseGiven = false;
    }

	void OnCollisionExit2D(Collision2D collision)
	{
		if (enabled) {
			if (collision.gameObject.tag == "terrain") {
				onGround = false;
			}
		}
	}

	public void OnCollisionStay2D(Collision2D collision)
	{
		if (enabled) {
			// onGround is set on every frame of terrain contact and cleared when the contact ends.
			if (collision.gameObject.tag == "terrain") {
				onGround = true;
			}
		}
	}

	private void pomputa()
	{
		if (onGround) {
			float rotation = transform.eulerAngles.z;
			// A z angle of 25–100 counts as tipped one way and 290–360 as tipped the other, and
			// each gets a righting torque. Other angles get a random spin and a left-up hop.
			if (rotation > 25 && rotation < 100) {
				rb.AddTorque (-20f, ForceMode2D.Impulse);
			} else if (rotation > 290 && rotation < 360) {
				rb.AddTorque (25f, ForceMode2D.Impulse);
			} else {
				rb.AddTorque (Random.Range (-20, 15), ForceMode2D.Impulse);
				rb.AddForce (Vector2.left * 12f + Vector2.up * 5f, ForceMode2D.Impulse);
			}
		}

		// Reschedules itself every 0.5–2 s, whether or not the cow is on the ground.
		Invoke("pomputa", Random.Range(0.5f, 2f));
	}

	public void OnDisable(){
		CancelInvoke ("pomputa");
		GetComponent<Rigidbody2D> ().centerOfMass = Vector2.zero;
	}
}
