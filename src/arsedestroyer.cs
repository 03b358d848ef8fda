/*
 * Destroys the object three seconds after its first collision; later hits only start extra timers.
 */
using System.Collections;
using UnityEngine;

public class arsedestroyer : MonoBehaviour
{
	void OnCollisionEnter2D(Collision2D collision)
	{
		StartCoroutine(destroyAfter(3f));
	}

	IEnumerator destroyAfter(float seconds)
	{
		yield return new WaitForSeconds(seconds);

		Destroy(transform.gameObject);
	}
};
