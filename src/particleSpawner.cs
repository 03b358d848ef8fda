/*
 * Breakable prop. The first qualifying hit sets alreadyBreaking, and waitParticle seconds later
 * DisableObject raises the static sand-castle sound event once, swaps the sprite and sets the
 * animator's AfterCollision flag, optionally deactivates the whole root object, and plays the
 * particle system.
 */
using UnityEngine;

public class particleSpawner : MonoBehaviour
{

    public delegate void SandCastleEvent();
    public static event SandCastleEvent SandCastleSound;

    public ParticleSystem collisionParticle;
    public float waitParticle;
    public bool NeedDisappear;

    public Sprite spriteAfterCollision;

    public Animator animator;

    /// <summary>
    /// Never reset, so each object is scheduled to break only once, however many contacts follow.
    /// </summary>
    bool alreadyBreaking = false;
    bool soundPlayed = false;
    /// <summary>
    /// The first hit from the player car, its tires or an AI car schedules DisableObject after
    /// waitParticle seconds.
    /// </summary>
    public void OnCollisionEnter2D(Collision2D collision)
    {
        if (!alreadyBreaking && (collision.transform.root.CompareTag("Car Container") || collision.gameObject.CompareTag("rear_tire") || collision.gameObject.CompareTag("front_tire") || collision.transform.root.CompareTag("AiCarContainer")))
        {
            alreadyBreaking = true;
            Invoke("DisableObject", waitParticle);
        }
    }

    void DisableObject()
    {
        if (!soundPlayed)
        {
            soundPlayed = true;
            SandCastleSound();
        }

        // The animator flag is only set when a replacement sprite is given.
        if (spriteAfterCollision)
        {
            // Changes only the first SpriteRenderer found on this object or its children.
            GetComponentInChildren<SpriteRenderer>().sprite = spriteAfterCollision;
            if (animator != null)
            {
                animator.SetBool("AfterCollision", true);
            }
        }
        if (NeedDisappear)
        {
            // Deactivates the entire hierarchy from the root, not just this object.
            transform.root.gameObject.SetActive(false);
        }

        if (collisionParticle)
        {
            collisionParticle.Play();
        }
    }
}
