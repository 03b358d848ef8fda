/*
 * Launches a goalie at this ball when a car hits it hard. It spawns the goalie just beyond the
 * right edge of the main camera's view and fires it toward where the ball is heading. A flag
 * allows only one launch at a time, and a delayed call clears it three seconds later.
 */
using UnityEngine;

public class Football : MonoBehaviour
{
    public GameObject goaliePrefab;

    private bool goalierLaunched;

    private Rigidbody2D goalierRB;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // The squared speed is compared against 2500, so only hits faster than 50 units per second
        // count.
        if (enabled && !goalierLaunched && collision.transform.root.CompareTag("Car Container") && collision.relativeVelocity.sqrMagnitude > 2500)
        {
            goalierLaunched = true;

            if (Camera.main)
            {
                var goalie = Instantiate(goaliePrefab, Camera.main.ViewportToWorldPoint(new Vector3(1.1f, 0.65f)), Quaternion.identity);

                // Aims about 25 frames ahead. For example, a velocity of (10,0) at a delta time of
                // 0.02 puts the target 5 units ahead of the ball.
                var target = new Vector2(transform.position.x, transform.position.y) + GetComponent<Rigidbody2D>().velocity * Time.deltaTime * 25;
                var dir = target - (Vector2)goalie.transform.position;
                dir = dir.normalized;

                // A downward component is dropped so the goalie is never thrown below the
                // horizontal.
                if (dir.y < 0)
                    dir = new Vector2(dir.x, 0);

                // Subtracting 90 degrees turns the goalie's local up axis toward the target.
                goalie.transform.eulerAngles = new Vector3(0, 0, (Mathf.Atan2(target.y - goalie.transform.position.y, target.x - goalie.transform.position.x) * Mathf.Rad2Deg - 90));

                goalierRB = goalie.GetComponent<Rigidbody2D>();

                goalierRB.AddForce(dir * 50, ForceMode2D.Impulse);
                goalierRB.AddTorque(Random.Range(-5f, 5f), ForceMode2D.Impulse);

                Invoke("nollaaUkko", 3);
            }
        }
    }

    void nollaaUkko()
    {
        goalierLaunched = false;
    }

    System.Collections.IEnumerator Delete(GameObject go)
    {
        yield return new WaitForSeconds(2);

        Destroy(go);

        yield return null;
    }
}
