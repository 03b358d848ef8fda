using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The physics solver's part for the player's car, which the engine stand-in leaves out: at each physics step the car
/// rolls along the road at the speed its motor-driven wheels give (coasting when no motor drives), keeps to the
/// road's height and slope, and its tires and body get OnCollisionEnter2D when they touch the road.
/// </summary>
public static class Road
{
    static readonly HashSet<Collider2D> touching = new HashSet<Collider2D>();

    public static void Step(float seconds)
    {
        int frames = seconds > 0f ? Mathf.Max(1, Mathf.RoundToInt(seconds / Engine.FrameTime)) : 0;
        // Rolls at the engine's physics step (after FixedUpdate, before Update), as Unity's solver does.
        Engine.OnPhysicsStep += Physics;
        try
        {
            for (int i = 0; i < frames && !Engine.QuitRequested; i++)
                Engine.Frame();
        }
        finally
        {
            Engine.OnPhysicsStep -= Physics;
        }
    }

    static void Physics()
    {
        Roll(Engine.FrameTime * Time.timeScale);
    }

    static void Roll(float dt)
    {
        Car car = Object.FindObjectOfType<Car>();
        if (car == null || dt <= 0f || GameManager.IsPaused)
            return;
        Rigidbody2D body = car.GetComponent<Rigidbody2D>();
        if (body.isKinematic)
            return;
        Transform root = car.transform.parent != null ? car.transform.parent : car.transform;

        // A driven wheel's motor speed is in degrees per second, negative forward; its rim speed pulls the car.
        float vx = body.velocity.x * (1f - 0.1f * dt);
        foreach (WheelJoint2D joint in car.GetComponents<WheelJoint2D>())
        {
            if (joint.enabled && joint.useMotor && joint.connectedBody != null)
            {
                float rim = -joint.motor.motorSpeed * Mathf.Deg2Rad * joint.connectedBody.GetComponent<CircleCollider2D>().radius;
                vx = Mathf.MoveTowards(vx, rim, 20f * dt);
            }
        }

        EdgeCollider2D[] roads = Object.FindObjectsOfType<EdgeCollider2D>().Where(e => e.CompareTag("terrain")).ToArray();
        Vector3 at = root.position;
        float x = at.x + vx * dt;
        EdgeCollider2D ground;
        float road = Height(roads, x, out ground) + 0.5f;
        float vy = body.velocity.y - 9.81f * dt;
        float y = at.y + vy * dt;
        bool onRoad = ground != null && y <= road;
        if (onRoad)
        {
            // On the road: follows its height and slope.
            y = road;
            vy = (y - at.y) / dt;
            float ahead = Height(roads, x + 1f, out _) + 0.5f;
            root.rotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(ahead - road, 1f) * Mathf.Rad2Deg);
        }
        root.position = new Vector3(x, y, at.z);
        body.velocity = new Vector2(vx, vy);

        foreach (Collider2D part in root.GetComponentsInChildren<Collider2D>())
        {
            bool down = onRoad && part.enabled && !part.isTrigger && part.bounds.min.y <= Height(roads, part.bounds.center.x, out _) + 0.1f;
            if (down && touching.Add(part))
                part.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(ground, part, new Vector2(0f, vy)), SendMessageOptions.DontRequireReceiver);
            else if (!down)
                touching.Remove(part);
        }
    }

    /// <summary>
    /// The road's height at x from the generator's edge chunks (world points); null ground where there is none.
    /// </summary>
    static float Height(EdgeCollider2D[] roads, float x, out EdgeCollider2D ground)
    {
        foreach (EdgeCollider2D edge in roads)
        {
            Vector2[] p = edge.points;
            Vector2 offset = edge.transform.position;
            for (int i = 1; i < p.Length; i++)
            {
                if (p[i - 1].x + offset.x <= x && x <= p[i].x + offset.x)
                {
                    ground = edge;
                    float t = p[i].x > p[i - 1].x ? (x - offset.x - p[i - 1].x) / (p[i].x - p[i - 1].x) : 0f;
                    return Mathf.Lerp(p[i - 1].y, p[i].y, t) + offset.y;
                }
            }
        }
        ground = null;
        return float.NegativeInfinity;
    }
}
