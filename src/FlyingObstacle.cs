/*
 * Each spawn rebuilds the obstacle's physics and collider shape from an Obstacle, so one pooled
 * prefab serves every variation. SpawnedByAI must be set before EnableObject, which reads it to
 * choose between throwing and dropping. Deactivating the obstacle, from Update or on hitting the
 * car, returns it to the pool.
 */
using UnityEngine;

/// <summary>
/// Pooled obstacle: EnableObject gives it the settings of one variation and sends it flying, falling
/// from above the road or thrown back from the AI car; it goes back to the pool once left behind.
/// </summary>
public class FlyingObstacle : MonoBehaviour
{
    public bool SpawnedByAI;
    public float SpawnHeight = 3f;
    public float DisableDistanceBehind = 100f;

    private Rigidbody2D rb;
    private CircleCollider2D circleCollider;
    private BoxCollider2D boxCollider;
    private PhysicsMaterial2D material;
    private Obstacle obstacle;

    void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        circleCollider = GetComponent<CircleCollider2D>();
        boxCollider = GetComponent<BoxCollider2D>();
        // Each obstacle has its own material, so the bounciness set for one spawn affects only
        // this obstacle's two colliders.
        material = new PhysicsMaterial2D();
        circleCollider.sharedMaterial = material;
        boxCollider.sharedMaterial = material;
    }

    public void EnableObject(Obstacle o)
    {
        obstacle = o;
        transform.position = o.position;
        transform.rotation = Quaternion.identity;

        // A pooled copy keeps the motion it had when it was deactivated, so speed and spin are
        // cleared before the new launch.
        rb.isKinematic = false;
        rb.velocity = Vector2.zero;
        rb.angularVelocity = 0f;
        rb.mass = o.mass;
        rb.drag = o.linearDrag;
        rb.angularDrag = o.angularDrag;
        rb.gravityScale = o.gravity;

        circleCollider.enabled = o.roundObject;
        // Both colliders scale with the sprite: a radius of 0.5 at a scale of (2, 2) becomes 1,
        // and a side of 1 becomes a 2 by 2 box.
        circleCollider.radius = o.colliderRadius * o.scale.x;
        boxCollider.enabled = o.squareObject;
        boxCollider.size = o.sideLength * o.scale;
        material.bounciness = o.bounciness;

        // The impulse is multiplied by mass, so every variation gets the same change in velocity:
        // 15 to 30 backward and 10 to 20 upward.
        if (SpawnedByAI)
        {
            // Thrown up and back toward the player.
            rb.AddForce((Vector2.left * Random.Range(15f, 30f) + Vector2.up * Random.Range(10f, 20f)) * rb.mass, ForceMode2D.Impulse);
            rb.AddTorque(Random.Range(-10f, 10f), ForceMode2D.Impulse);
        }
        else
        {
            // Dispensers give y = 0, below the road: it falls from SpawnHeight above the road.
            RaycastHit2D[] hits = Physics2D.RaycastAll(new Vector2(o.position.x, 0f), Vector2.up, Mathf.Infinity, 1);
            // Layer mask 1 tests only the Default layer. If several terrain colliders are hit, the
            // last one in the array sets the height. If none is hit, the obstacle stays at y = 0
            // and falls until Update disables it.
            for (int i = 0; i < hits.Length; i++)
            {
                if (hits[i].collider.CompareTag("terrain"))
                {
                    transform.position = new Vector2(o.position.x, hits[i].point.y + SpawnHeight);
                }
            }
        }
    }

    void Update()
    {
        // For example, with the car at x 500, an obstacle at x 399 is 101 behind and goes back to
        // the pool.
        if (Car.instance != null && (Car.instance.transform.position.x - transform.position.x > DisableDistanceBehind || transform.position.y < 0f))
        {
            gameObject.SetActive(false);
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (obstacle != null && collision.transform.root.CompareTag("Car Container"))
        {
            if (obstacle.sound != null)
            {
                obstacle.sound.PlayOneShot(obstacle.soundParameter);
            }

            if (obstacle.breakable)
            {
                BrokenPartDispenser dispenser = GetComponent<BrokenPartDispenser>();
                if (dispenser != null)
                {
                    dispenser.SpawnBrokenPart(collision.relativeVelocity.magnitude, transform.position, false);
                }
                gameObject.SetActive(false);
            }
        }
    }
}
