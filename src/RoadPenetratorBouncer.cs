/*
 * Pushes vehicles up out of the road when they overlap this trigger. A tire gets an upward impulse
 * of 50, and each solid collider of a car or AI car body gets 70. In both cases the collider is
 * disabled, and a ColliderEnablerAfterPenetration component is added if missing and then enabled.
 */
using UnityEngine;

public class RoadPenetratorBouncer : MonoBehaviour 
{
    /// <summary>
    /// Runs every physics step while the overlap lasts.
    /// </summary>
    void OnTriggerStay2D(Collider2D other)
    {
        if(other.CompareTag("front_tire") || other.CompareTag("rear_tire"))
        {
            otherCollider = other.GetComponent<Collider2D>();
            otherCollider.enabled = false;

            otherRigidBody = other.GetComponentInChildren<Rigidbody2D>();

            if(otherRigidBody)
            {
                otherRigidBody.AddForce(Vector2.up*50.0f, ForceMode2D.Impulse);
            }
            if(!other.GetComponent<ColliderEnablerAfterPenetration>())
            {
                other.transform.gameObject.AddComponent<ColliderEnablerAfterPenetration>();
            }
            other.GetComponent<ColliderEnablerAfterPenetration>().enabled = true;
        }
        else if(other.transform.root.CompareTag("Car Container") || other.transform.root.CompareTag("AiCarContainer"))
        {
            otherColliders = other.GetComponents<Collider2D>();

            foreach(Collider2D collider in otherColliders)
            {
                // Trigger colliders are skipped and stay on. The impulse fires once per solid
                // collider, so an object with two gets 140.
                if(!collider.isTrigger)
                {
                    collider.enabled = false;

                    otherRigidBody = other.GetComponentInChildren<Rigidbody2D>();

                    if(otherRigidBody)
                    {
                        otherRigidBody.AddForce(Vector2.up*70.0f, ForceMode2D.Impulse);
                    }
                    else
                    {
                        // Falls back to any rigidbody under the root when the touched object has
                        // none beneath it.
                        otherRigidBody = other.transform.root.GetComponentInChildren<Rigidbody2D>();
                        if(otherRigidBody)
                        {
                            otherRigidBody.AddForce(Vector2.up*70.0f, ForceMode2D.Impulse);
                        }
                    }
                    if(!other.GetComponent<ColliderEnablerAfterPenetration>())
                    {
                        other.transform.gameObject.AddComponent<ColliderEnablerAfterPenetration>();
                    }
                    other.GetComponent<ColliderEnablerAfterPenetration>().enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// Scratch fields, reassigned on every call.
    /// </summary>
    Collider2D otherCollider;
    Collider2D[] otherColliders;
    Rigidbody2D otherRigidBody;
}
