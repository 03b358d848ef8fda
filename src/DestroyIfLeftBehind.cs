/*
 * Destroys the object once the player is more than xBehindToDestroy ahead of it along x, checking
 * each second while it is enabled.
 */
using UnityEngine;

public class DestroyIfLeftBehind : MonoBehaviour {
	private Transform Player;
	public float xBehindToDestroy = 600f;

	void OnEnable () {
		if (Player == null) {
			Player = FindObjectOfType<Car> ().transform;
		}
		InvokeRepeating ("CheckDistance", 1f, 1f);
	}

	void OnDisable () {
		CancelInvoke ();
	}

	void Start () {
		if (Player == null) {
			Player = FindObjectOfType<Car> ().transform;
		}
	}

	void CheckDistance () {
		if ((Player.position - transform.position).x > xBehindToDestroy) {
			Destroy (gameObject);
		}
	}	
}
