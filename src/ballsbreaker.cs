/*
 * Releases child balls: a Car Container trigger or a child snowball's SendMessage makes each
 * direct child's Rigidbody2D dynamic.
 */
using UnityEngine;


public class ballsbreaker : MonoBehaviour {

    void BreakBalls() {

        // Iterates only direct children, and each one must have a Rigidbody2D.
        foreach (Transform pallo in transform) {
            pallo.GetComponent<Rigidbody2D>().isKinematic = false;
        }


    }
    void OnTriggerEnter2D(Collider2D other) {
        if (other.transform.root.CompareTag("Car Container")) {
            BreakBalls();
        }
    }
}
