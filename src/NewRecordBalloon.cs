/*
 * Places a reward balloon 250 units ahead of the player at a random height of 15 to 20 above the
 * road and checks its spot against collectable boxes. Once a second while the level runs, it
 * destroys itself if the player is more than 500 units past it.
 */
using System;
using UnityEngine;

public class NewRecordBalloon : ReusableItem {
    float SpawnOffsetAboveRoad = 15f;
    float randomYOffsetAdded = 5f;

    Prizebox prizebox;
    ToolboxParachute[] balloons;

    void Start() {
        if (Player == null)
            Player = FindObjectOfType<Car>().transform;

        prizebox = transform.Find("LandingCollider/Giftbox").GetComponent<Prizebox>();
        balloons = GetComponentsInChildren<ToolboxParachute>();

        transform.position = new Vector2(Player.position.x + 250, 0);

        offset = SpawnOffsetAboveRoad + UnityEngine.Random.Range(0f, randomYOffsetAdded);

        // check if fits into the level
        CheckPositionOK(new string[1] { "collectablebox" });

        InvokeRepeating("CheckDistance", 1f, 1f);
    }

    void CheckDistance() {
        if (GameManager.LevelStarted && !GameManager.IsPaused) {
            if (Player.position.x - transform.position.x > 500f)
                Destroy(gameObject);
        }
    }
}
