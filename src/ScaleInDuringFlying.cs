/*
 * After StartToScale is called, grows an object's scale from initialScale over time. A normal
 * flight scales to maxScale over 2 seconds. A screen hit scales to maxScaleWhenHittingScreen in 1
 * second, then shows SpriteAfterScreenHit if one was set and stops the Rigidbody2D cached in
 * Awake.
 */
using UnityEngine;

public class ScaleInDuringFlying : MonoBehaviour {

	[SerializeField]
	private float initialScale = 0.2f;
	[SerializeField]
	private float maxScale = 2f;
	[SerializeField]
	private float maxScaleWhenHittingScreen = 8f;

	private Sprite _spriteAfterScreenHit;

	public Sprite SpriteAfterScreenHit {
		set { _spriteAfterScreenHit = value; }
	}

	Rigidbody2D rb;

	void Awake() {
		rb = GetComponent<Rigidbody2D> ();
	}

	public void StartToScale(bool hitToScreen) {
		// The Z scale is set to 0 here and in both coroutines.
		transform.localScale = new Vector3 (initialScale, initialScale, 0);
		if (hitToScreen) {
			StartCoroutine ("ScaleInHitToScreen");
		} else {
			StartCoroutine ("ScaleIn");
		}
	}

	System.Collections.IEnumerator ScaleIn() {
		float duration = 2f;
		float currentTime = 0f;

		float scaleMultiplier = 0;
		while (currentTime < duration) {
			// The scale is written before time advances, so at 1 second of 2 it is 0.2 + 1.8 × 0.5
			// = 1.1, and the loop ends just short of maxScale.
			scaleMultiplier = Mathf.Lerp (initialScale, maxScale, currentTime / duration);
			transform.localScale = new Vector3 (scaleMultiplier, scaleMultiplier, 0);

			currentTime += Time.deltaTime;
			yield return null;
		}
	}

	System.Collections.IEnumerator ScaleInHitToScreen() {
		float duration = 1f;
		float currentTime = 0f;

		float scaleMultiplier = 0;

		while (currentTime < duration) {
			scaleMultiplier = Mathf.Lerp (initialScale, maxScaleWhenHittingScreen, currentTime / duration);
			transform.localScale = new Vector3 (scaleMultiplier, scaleMultiplier, 0);

			currentTime += Time.deltaTime;
			yield return null;
		}   

		if (_spriteAfterScreenHit) {
			GetComponent<SpriteRenderer> ().sprite = _spriteAfterScreenHit;
		}

		rb.velocity = Vector2.zero;
		rb.angularVelocity = 0;
	}
}
