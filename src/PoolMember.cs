/*
 * Returns this object to its pool's next slot whenever it is disabled.
 */
using UnityEngine;

public class PoolMember : MonoBehaviour {
    public DynamicPool pool;

    void OnDisable() {
        pool.nextThing = gameObject;
    }
}
