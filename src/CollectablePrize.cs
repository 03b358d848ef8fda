/*
 * Recycles a prize crate 220 units ahead of the player, checked once a second. The first placement
 * uses FirstGiftBoxSpawnDistance, and later placements use GiftBoxSpawnDistance. An uncollected
 * box more than 300 units behind the player is hidden.
 */
using UnityEngine;

public class CollectablePrize : ReusableItem
{
	Prizebox prizebox;
	ToolboxParachute parachute;

	float spawnDistance;
	float randomYOffsetAdded;
	float SpawnOffsetAboveRoad = 19.0f;

	void Start() {

		if (Player == null) {
			Player = FindObjectOfType<Car> ().transform;
		}

		prizebox = transform.Find ("LandingCollider/Giftbox").GetComponent<Prizebox> ();
		parachute = transform.Find ("Parachute").GetComponent<ToolboxParachute> ();		

		randomYOffsetAdded = EccuGenerator.instance.BoxRandomMaxYAddedSpawning;
		spawnDistance = EccuGenerator.instance.GiftBoxSpawnDistance * 10;
		firstBoxSpawnDistance = EccuGenerator.instance.FirstGiftBoxSpawnDistance * 10;

		//first boxspawning
		if (firstBoxSpawnDistance > 0) {
			firstBoxSpawned = false;
		}
		InvokeRepeating ("CheckDistance", 0.0f, 1.0f);
	}

	void CheckDistance()
	{
		if (GameManager.LevelStarted && !GameManager.IsPaused) {
			if (firstBoxSpawned) {
				// The crate's x minus the player's x is below -spawnDistance once the player is
				// more than spawnDistance past it.
				if ((transform.position - Player.position).x < -spawnDistance) {

					transform.position = new Vector2 (Player.position.x + 220, 0);
					offset = SpawnOffsetAboveRoad + Random.Range (0f, randomYOffsetAdded);
					CheckPositionOK (new string[] { "collectablebox" });
					ResetToolboxAndParachute ();
				} else {

					if (prizebox.gameObject.activeSelf) {
						if ((Player.position - prizebox.transform.position).x > 300f) {
							prizebox.CollectAndHide (true);
						}
					}
				}
			} else {

				if ((transform.position - Player.position).x < -firstBoxSpawnDistance) {

					transform.position = new Vector2 (Player.position.x + 220, 0);
					// The first box sits at half the usual height, with no random extra.
					offset = SpawnOffsetAboveRoad / 2;
					CheckPositionOK (new string[] { "collectablebox" });
					ResetToolboxAndParachute ();
					firstBoxSpawned = true;
				}
			}
		}
	}

	void ResetToolboxAndParachute()
	{
		prizebox.Reset ();
		parachute.Reset ();
	}
}
