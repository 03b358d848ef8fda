using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The physics solver's part, which the engine stand-in leaves out. At each physics step: each car (a body on wheel
/// joints: the player's car, the AI rival, the traffic cars) rolls along the road at the speed its forces and
/// motor-driven wheels give, or flies and turns by its angular velocity; other bodies fall under gravity and land on
/// the road; parts that touch the road get OnCollisionEnter2D, and a tire's touch-down reaches the shock above it;
/// the player's car and what it meets get OnCollisionEnter2D, or OnTriggerEnter2D where one is a trigger.
/// </summary>
public static class Road
{
    // Colliders on the road, and the player car's colliders paired with what they meet, to send each entry once.
    static readonly HashSet<Collider2D> touching = new HashSet<Collider2D>();
    static readonly HashSet<KeyValuePair<Collider2D, Collider2D>> meeting = new HashSet<KeyValuePair<Collider2D, Collider2D>>();
    // Where each of the player car's colliders was at the last step, so that a fast car meets what it passes.
    static Dictionary<Collider2D, Bounds> last = new Dictionary<Collider2D, Bounds>();
    static EdgeCollider2D[] roads;

    public static void Step(float seconds)
    {
        int frames = seconds > 0f ? Mathf.Max(1, Mathf.RoundToInt(seconds / Engine.FrameTime)) : 0;
        // Runs at the engine's physics step (after FixedUpdate, before Update), as Unity's solver does.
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
        float dt = Engine.FrameTime * Time.timeScale;
        if (dt <= 0f || GameManager.IsPaused)
            return;
        roads = UnityEngine.Object.FindObjectsOfType<EdgeCollider2D>().Where(e => e.CompareTag("terrain")).ToArray();
        touching.RemoveWhere(c => c == null);
        // A car is the body that holds the wheel joints; it moves with its tires (their common parent).
        Dictionary<Rigidbody2D, Transform> cars = new Dictionary<Rigidbody2D, Transform>();
        foreach (WheelJoint2D joint in UnityEngine.Object.FindObjectsOfType<WheelJoint2D>())
        {
            Rigidbody2D body = joint.GetComponent<Rigidbody2D>();
            if (body != null && joint.connectedBody != null && !cars.ContainsKey(body))
                cars[body] = Under(joint.connectedBody.transform, body.transform) || body.transform.parent == null ? body.transform : body.transform.parent;
        }
        foreach (Rigidbody2D body in UnityEngine.Object.FindObjectsOfType<Rigidbody2D>())
        {
            if (body.isKinematic)
                continue;
            if (cars.ContainsKey(body))
                Roll(body, cars[body], dt);
            else if (!cars.Values.Any(car => Under(body.transform, car)))
                Fall(body, dt);
        }
        Car player = UnityEngine.Object.FindObjectOfType<Car>();
        if (player != null)
            Meet(player.transform.parent != null ? player.transform.parent : player.transform);
    }

    /// <summary>
    /// A car: on the road it rolls at the speed its forces and driven wheels give and keeps to the road's slope (on its
    /// roof when it came down upside down); off the road it flies under gravity and turns by its angular velocity.
    /// </summary>
    static void Roll(Rigidbody2D body, Transform car, float dt)
    {
        Collider2D[] parts = car.GetComponentsInChildren<Collider2D>().Where(c => c.enabled && !c.isTrigger).ToArray();
        // A driven wheel's motor speed is in degrees per second, negative forward; its rim speed pulls the car while
        // the wheel is on the road, as hard as the motor's torque allows.
        float vx = body.velocity.x * (1f - 0.1f * dt) / (1f + dt * body.drag);
        foreach (WheelJoint2D joint in body.GetComponents<WheelJoint2D>())
        {
            CircleCollider2D wheel = joint.connectedBody != null ? joint.connectedBody.GetComponent<CircleCollider2D>() : null;
            if (joint.enabled && joint.useMotor && wheel != null && touching.Contains(wheel))
            {
                float pull = Mathf.Min(20f, joint.motor.maxMotorTorque / (wheel.radius * body.mass));
                vx = Mathf.MoveTowards(vx, -joint.motor.motorSpeed * Mathf.Deg2Rad * wheel.radius, pull * dt);
            }
        }
        Vector2 v = new Vector2(vx, body.velocity.y + Physics2D.gravity.y * body.gravityScale * dt);
        body.angularVelocity /= 1f + dt * body.angularDrag;
        float angle = car.eulerAngles.z + (body.freezeRotation ? 0f : body.angularVelocity * dt);
        car.position += (Vector3)(v * dt);
        car.rotation = Quaternion.Euler(0f, 0f, angle);

        float below = Below(parts);
        if (!float.IsNegativeInfinity(below) && below >= 0f)
        {
            // It meets the road at the angle it flew, then rests on it: on its wheels, or on its roof when it is
            // more than a quarter turn from the road's slope.
            Touch(parts, body, v);
            float slope = Slope(car.position.x);
            car.rotation = Quaternion.Euler(0f, 0f, Math.Abs(Mathf.Repeat(angle - slope + 180f, 360f) - 180f) <= 90f ? slope : slope + 180f);
            below = Below(parts);
            if (!float.IsNegativeInfinity(below))
                car.position += new Vector3(0f, below, 0f);
            Touch(parts, body, v);
            v.y = vx * (float)Math.Tan(slope * Mathf.Deg2Rad);
            body.angularVelocity = 0f;
        }
        body.velocity = v;
        foreach (Collider2D part in parts)
        {
            if (!Down(part))
                touching.Remove(part);
        }
    }

    /// <summary>
    /// The road's slope in degrees at x; none where the road ends or its height jumps (steeper than 45 degrees), so that
    /// a step in the road lifts the car without launching it.
    /// </summary>
    static float Slope(float x)
    {
        float slope = Mathf.Atan2(Height(x + 1f) - Height(x), 1f) * Mathf.Rad2Deg;
        return float.IsNaN(slope) || Math.Abs(slope) > 45f ? 0f : slope;
    }

    /// <summary>
    /// How far the lowest of the parts is below the road (negative: above it; negative infinity: no road below).
    /// </summary>
    static float Below(Collider2D[] parts)
    {
        float below = float.NegativeInfinity;
        foreach (Collider2D part in parts)
        {
            Bounds b = part.bounds;
            below = Math.Max(below, Height(b.center.x) - b.min.y);
        }
        return below;
    }

    static bool Down(Collider2D part)
    {
        Bounds b = part.bounds;
        return b.min.y <= Height(b.center.x) + 0.1f;
    }

    /// <summary>
    /// Each part that has come down on the road gets OnCollisionEnter2D with its contact point and its velocity against
    /// the road; a wheel's touch-down also reaches the car body's colliders over it (its shock) with the speed along the
    /// road's normal, as its suspension gives.
    /// </summary>
    static void Touch(Collider2D[] parts, Rigidbody2D body, Vector2 velocity)
    {
        foreach (Collider2D part in parts)
        {
            if (!Down(part) || !touching.Add(part))
                continue;
            Bounds b = part.bounds;
            EdgeCollider2D ground;
            float x = b.center.x, road = Height(x, out ground), slope = Slope(x) * Mathf.Deg2Rad;
            Vector2 normal = new Vector2(-(float)Math.Sin(slope), (float)Math.Cos(slope));
            Send(ground, part, velocity, new Vector2(x, road), normal);
            if (part.attachedRigidbody == body || !body.GetComponents<WheelJoint2D>().Any(j => j.connectedBody == part.attachedRigidbody))
                continue;
            foreach (Collider2D shock in parts)
            {
                if (shock.attachedRigidbody == body && Overlap(shock.bounds, b))
                    Send(part, shock, normal * Vector2.Dot(velocity, normal), new Vector2(x, b.max.y), -normal);
            }
        }
    }

    /// <summary>
    /// A body that is not a car: falls under gravity, turns by its angular velocity, and comes to rest on the road,
    /// getting OnCollisionEnter2D when it lands.
    /// </summary>
    static void Fall(Rigidbody2D body, float dt)
    {
        Transform t = body.transform;
        Vector2 v = (body.velocity + Physics2D.gravity * body.gravityScale * dt) / (1f + dt * body.drag);
        body.angularVelocity /= 1f + dt * body.angularDrag;
        t.position += (Vector3)(v * dt);
        if (!body.freezeRotation)
            t.rotation = Quaternion.Euler(0f, 0f, t.eulerAngles.z + body.angularVelocity * dt);
        Collider2D shape = body.GetComponents<Collider2D>().FirstOrDefault(c => c.enabled && !c.isTrigger);
        if (shape != null)
        {
            Bounds b = shape.bounds;
            EdgeCollider2D ground;
            float road = Height(b.center.x, out ground);
            if (ground != null && b.min.y <= road)
            {
                t.position += new Vector3(0f, road - b.min.y, 0f);
                if (touching.Add(shape))
                    Send(ground, shape, v, new Vector2(b.center.x, road), Vector2.up);
                // Resting on the road: no further fall, and it slides to a stop.
                v = new Vector2(Mathf.MoveTowards(v.x, 0f, 4f * dt), Math.Max(v.y, 0f));
            }
            else if (!Down(shape))
            {
                touching.Remove(shape);
            }
        }
        body.velocity = v;
    }

    /// <summary>
    /// The player's car and the colliders it meets (swept over the step): both get OnTriggerEnter2D where one is a
    /// trigger, else OnCollisionEnter2D with the contact point and their relative velocity; once per entry.
    /// </summary>
    static void Meet(Transform car)
    {
        Collider2D[] parts = car.GetComponentsInChildren<Collider2D>().Where(c => c.enabled).ToArray();
        List<KeyValuePair<Collider2D, Bounds>> others = new List<KeyValuePair<Collider2D, Bounds>>();
        foreach (Collider2D other in UnityEngine.Object.FindObjectsOfType<Collider2D>())
        {
            if (other.enabled && !(other is EdgeCollider2D) && !Under(other.transform, car))
                others.Add(new KeyValuePair<Collider2D, Bounds>(other, other.bounds));
        }
        HashSet<KeyValuePair<Collider2D, Collider2D>> now = new HashSet<KeyValuePair<Collider2D, Collider2D>>();
        Dictionary<Collider2D, Bounds> at = new Dictionary<Collider2D, Bounds>();
        foreach (Collider2D part in parts)
        {
            Bounds b = part.bounds, swept = b;
            Bounds before;
            if (last.TryGetValue(part, out before))
                swept.SetMinMax(Vector3.Min(b.min, before.min), Vector3.Max(b.max, before.max));
            at[part] = b;
            foreach (KeyValuePair<Collider2D, Bounds> other in others)
            {
                KeyValuePair<Collider2D, Collider2D> pair = new KeyValuePair<Collider2D, Collider2D>(part, other.Key);
                if (!Overlap(swept, other.Value))
                    continue;
                now.Add(pair);
                if (meeting.Contains(pair))
                    continue;
                if (part.isTrigger || other.Key.isTrigger)
                {
                    other.Key.gameObject.SendMessage("OnTriggerEnter2D", part, SendMessageOptions.DontRequireReceiver);
                    part.gameObject.SendMessage("OnTriggerEnter2D", other.Key, SendMessageOptions.DontRequireReceiver);
                    continue;
                }
                Vector2 velocity = Velocity(part) - Velocity(other.Key);
                Vector2 point = Vector2.Lerp(b.center, other.Value.center, 0.5f);
                Vector2 normal = ((Vector2)(b.center - other.Value.center)).normalized;
                Send(other.Key, part, velocity, point, normal);
                Send(part, other.Key, -velocity, point, -normal);
            }
        }
        last = at;
        meeting.Clear();
        meeting.UnionWith(now);
    }

    static bool Under(Transform t, Transform parent)
    {
        for (; t != null; t = t.parent)
        {
            if (t == parent)
                return true;
        }
        return false;
    }

    static Vector2 Velocity(Collider2D collider)
    {
        Rigidbody2D body = collider.attachedRigidbody;
        return body != null ? body.velocity : Vector2.zero;
    }

    static bool Overlap(Bounds a, Bounds b)
    {
        return a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y;
    }

    /// <summary>
    /// OnCollisionEnter2D to own's object, meeting other at point; normal points from other to own.
    /// </summary>
    static void Send(Collider2D other, Collider2D own, Vector2 velocity, Vector2 point, Vector2 normal)
    {
        Collision2D collision = new Collision2D(other, own, velocity, new ContactPoint2D(point, normal, other, own));
        own.gameObject.SendMessage("OnCollisionEnter2D", collision, SendMessageOptions.DontRequireReceiver);
    }

    static float Height(float x)
    {
        return Height(x, out _);
    }

    /// <summary>
    /// The road's height at x from the generator's edge chunks (world points); no ground, negative infinity.
    /// </summary>
    static float Height(float x, out EdgeCollider2D ground)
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
