/*
 * Half a second after each enable, turns on every non-trigger 2D collider found on this object at
 * Awake, then disables itself.
 */
using UnityEngine;

public class ColliderEnablerAfterPenetration : MonoBehaviour
{
	private Collider2D[] colliders;
	
	void Awake ()
	{
		colliders = gameObject.GetComponents<Collider2D> ();
	}
	
	void OnEnable ()
	{
		// Cancelling first leaves only one pending call when the object is enabled repeatedly.
		CancelInvoke("ResetColliders");
		Invoke ("ResetColliders", 0.5f);
	}

	void ResetColliders()
	{

		foreach (Collider2D coll in colliders)
		{
            if (!coll.isTrigger)
				coll.enabled = true;
		}
		enabled = false;
	}
}
