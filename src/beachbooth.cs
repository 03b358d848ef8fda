/*
 * ChangeLayer moves the Collider child onto the RoadObsTerrainCollider layer after a delay and
 * raises the static crash-sound event once per booth.
 */
using UnityEngine;


public class beachbooth : MonoBehaviour {


    public delegate void BeachBoothEvent();
    public static event BeachBoothEvent BeachBoothCrashSound;

    Transform colliders;

    bool soundPlayed = false;

    // Use this for initialization
    void Start() {
        colliders = transform.Find("Collider");
    }

    public void ChangeLayer(float time) {
        // Skipped if no child named Collider was found in Start.
        if (colliders) {
            Invoke("changeLayer", time);
        }

        if (!soundPlayed) {
            soundPlayed = true;
            // At least one handler must be subscribed before the first call reaches this line.
            BeachBoothCrashSound();
        }
    }
    void changeLayer() {
        colliders.gameObject.layer = LayerMask.NameToLayer("RoadObsTerrainCollider");
    }

}
