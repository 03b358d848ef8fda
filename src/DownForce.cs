/*
 * While the car is grounded, each physics step pushes the rigidbody along its local down axis,
 * scaled by horizontal speed, downForce and the booster multiplier.
 */
using UnityEngine;

public class DownForce : MonoBehaviour {

	public Rigidbody2D TargetRigidbody;
	public float downForce = 10f;

	// Use this for initialization
	void Start () {
		// Falls back to this object's own rigidbody.
		if (TargetRigidbody == null)
		{
			TargetRigidbody = GetComponent<Rigidbody2D>();
		}
	}

	void FixedUpdate()
	{

		if (!CarInfo.isAir && CarInfo.airTime < 0.05f)
		{
			var forwardSpeed = TargetRigidbody.velocity.x;
			TargetRigidbody.AddForce(-transform.up * forwardSpeed *downForce* 0.05f*BoosterHandler.downforceBoost,ForceMode2D.Force);
		}
	}
}
