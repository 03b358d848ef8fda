/*
 * Handles a dropped box that may hang from a parachute. Awake caches the rigidbody, the collider
 * and the starting transform, and Reset restores them and turns physics back on. Reset also starts
 * a landing check that runs every 0.4 seconds after a one-second delay. The parachute is hidden
 * when the box slows below 3 units per second, touches terrain, or is collected. Collected makes
 * the body kinematic and turns off its collider. Whenever target is set and the game isn't paused,
 * Update moves the box toward it.
 */
using UnityEngine;

public class LandingBox : MonoBehaviour {
    public GameObject Parachute;

    protected Rigidbody2D rb;
    protected Vector3 initPosition;
    protected Quaternion initRotation;
    protected Vector3 initScale;

    protected Collider2D landingCollider;

    public GameObject target;

    public bool ParachuteIsBalloon;

    void Awake() {
        if (rb == null) {
            rb = GetComponent<Rigidbody2D>();
        }

        if (landingCollider == null) {
            landingCollider = GetComponent<Collider2D>();
        }

        initPosition = transform.localPosition;
        initRotation = transform.rotation;
        initScale = transform.localScale;
    }

    void Update() {
        if (target != null && !GameManager.IsPaused) {
            // Moves at most 0.6 units per frame, so the speed of the pull depends on frame rate.
            transform.position = Vector3.MoveTowards(transform.position, target.transform.position, 0.6f);
        }
    }

    void CheckIfLanded() {
        if (Parachute) {
            if (rb.velocity.magnitude < 3f) {
                Parachute.GetComponent<ToolboxParachute>().HideParachute(false);
            }
        }
    }

    void OnCollisionEnter2D(Collision2D collision) {
        if (collision.gameObject.CompareTag("terrain") || collision.gameObject.CompareTag("terrainObject")) {
            if (Parachute) {
                CancelInvoke("CheckIfLanded");
                Parachute.GetComponent<ToolboxParachute>().HideParachute(false);
            }
        }
    }

    public void Reset() {
        target = null;
        // Cancelling first stops repeated Reset calls from stacking several polling schedules.
        CancelInvoke("CheckIfLanded");
        InvokeRepeating("CheckIfLanded", 1f, 0.4f);

        rb.velocity = Vector2.zero;
        rb.isKinematic = false;
        landingCollider.enabled = true;
        transform.localPosition = initPosition;
        transform.rotation = initRotation;
        transform.localScale = initScale;
    }

    public void Collected() {
        if (Parachute) {
            Parachute.GetComponent<ToolboxParachute>().HideParachute(false);
        } else if (ParachuteIsBalloon) {
            // Searches from the root object, so every hinge joint in that hierarchy is disabled,
            // not only those on this box.
            HingeJoint2D[] components = transform.root.GetComponentsInChildren<HingeJoint2D>();
            foreach (HingeJoint2D component in components) {
                component.enabled = false;
            }
        }

        rb.isKinematic = true;
        landingCollider.enabled = false;

        CancelInvoke("CheckIfLanded");
    }
}
