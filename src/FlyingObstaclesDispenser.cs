/*
 * Spawn handles both kinds of obstacle. It picks a variation unlocked by distance, fills an
 * Obstacle from it and launches a pooled copy. Regular obstacles start at y = 0 so that
 * FlyingObstacle can drop them onto the terrain, while thrown ones start 3 units above the AI car.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Regular flying obstacles: one from the pool every obstacleSpawnInterval seconds ahead of the
/// player, and the ones the AI car throws. Disabling the component stops the regular spawning.
/// </summary>
public class FlyingObstaclesDispenser : MonoBehaviour
{
    public float obstacleSpawnInterval = 5f;
    public EventObstacleDispenser.Row[] ObstacleVariations = new EventObstacleDispenser.Row[0];

    private DynamicPool ObstaclePool;
    private float spawnTimer;
    private List<EventObstacleDispenser.Row> rows = new List<EventObstacleDispenser.Row>();

    void Start()
    {
        ObstaclePool = GetComponent<DynamicPool>();
    }

    void Update()
    {
        // The timer advances only while this condition holds, and it is kept, not reset, when the
        // condition fails. With an interval of 5, an obstacle appears after five seconds of fast
        // driving, 120 units ahead of the car.
        if (GameManager.currentUIState == Enums.UIState.Game && !GameManager.IsDead && CarInfo.Speed > 30f)
        {
            spawnTimer += Time.deltaTime;
            if (spawnTimer >= obstacleSpawnInterval)
            {
                spawnTimer = 0f;
                Spawn(new Vector2(Car.instance.transform.position.x + 120f, 0f), false);
            }
        }
    }

    public void AICarObstacleSpawner()
    {
        // SpawnedByAI makes the obstacle get thrown back toward the player instead of dropped.
        Spawn(AiCar.instance.transform.position + Vector3.up * 3f, true);
    }

    void Spawn(Vector2 position, bool spawnedByAI)
    {
        // Only variations whose distanceLimit has been reached; none, no spawn.
        rows.Clear();
        // The rows list is reused between spawns. For example, at 250 m, variations with limits of
        // 0 and 200 qualify and one with a limit of 500 does not.
        foreach (EventObstacleDispenser.Row row in ObstacleVariations)
        {
            if (row.distanceLimit <= CarInfo.metersTravelled)
            {
                rows.Add(row);
            }
        }

        // When every copy is in use, the pool returns null and this spawn is dropped.
        GameObject obstacleGO = rows.Count > 0 ? ObstaclePool.nextThing : null;
        if (obstacleGO == null)
        {
            return;
        }

        EventObstacleDispenser.Row selected = rows[Random.Range(0, rows.Count)];
        obstacleGO.GetComponentInChildren<SpriteRenderer>().sprite = selected.sprite;
        obstacleGO.GetComponentInChildren<SpriteRenderer>().transform.localScale = selected.spriteScale;

        Obstacle o = new Obstacle
        {
            position = position,
            scale = selected.spriteScale,
            mass = selected.mass,
            linearDrag = selected.linearDrag,
            angularDrag = selected.angularDrag,
            gravity = selected.gravity,
            roundObject = selected.roundObject,
            colliderRadius = selected.colliderRadius,
            squareObject = selected.squareObject,
            sideLength = selected.squareSideLength,
            bounciness = selected.bounciness,
            breakable = selected.breakable,
            soundParameter = selected.soundParameter > 1 ? Random.Range(0f, 1f) : selected.soundParameter
        };
        // A soundParameter above 1 means a random value from 0 to 1 on each spawn. Any nonzero
        // value builds the sound with a named parameter, and zero builds it without one.
        if (!string.IsNullOrEmpty(selected.sound))
        {
            o.sound = selected.soundParameter != 0 ? new Bellaria.FMOD.BellariaSound(selected.sound, "sex", false) : new Bellaria.FMOD.BellariaSound(selected.sound);
        }

        FlyingObstacle flyingObstacle = obstacleGO.GetComponent<FlyingObstacle>();
        // This must be set before EnableObject, which reads it.
        flyingObstacle.SpawnedByAI = spawnedByAI;
        flyingObstacle.EnableObject(o);
    }
}
