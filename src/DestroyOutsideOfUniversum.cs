/*
 * Destroys the object when it falls below y 0, checked every 2 s after FirstInvokeWaitTime. When
 * DisableOutOfCamera is set, it deactivates the object once no camera renders it.
 */
using UnityEngine;

public class DestroyOutsideOfUniversum : MonoBehaviour {

	private Transform myTransform;

	public bool DisableOutOfCamera = true;
	public float FirstInvokeWaitTime = 2f;
	void Start () {
		myTransform = transform;
		InvokeRepeating ("DestroyOutOfUniversum", FirstInvokeWaitTime, 2f);
	}

	void DestroyOutOfUniversum () {
		if (myTransform.position.y < 0f) {
			Destroy (gameObject);
		}        
	
	}

	void OnBecameInvisible () {
		if(DisableOutOfCamera){
			gameObject.SetActive (false);
		}
	}
}
