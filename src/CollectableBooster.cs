/*
 * Keeps one booster crate recycling ahead of the player. A check every 0.9 s moves it 220 units
 * ahead once the player is more than spawnDistance past it. It also hides an uncollected box the
 * player has left over 300 units behind. The relocation goes through ReusableItem's Player, offset
 * and CheckPositionOK.
 */
using UnityEngine;

public class CollectableBooster : ReusableItem
{
	Boosterbox boosterbox;
	ToolboxParachute parachute;

	float spawnDistance;
	float randomYOffsetAdded;

	float SpawnOffsetAboveRoad = 20.0f;

	void Start() {

		if (Player == null) {
			Player = FindObjectOfType<Car> ().transform;
		}

		boosterbox = transform.Find ("LandingCollider/Giftbox").GetComponent<Boosterbox> ();
		parachute = transform.Find ("Parachute").GetComponent<ToolboxParachute> ();		

		randomYOffsetAdded = EccuGenerator.instance.BoxRandomMaxYAddedSpawning;
		// Higher episodes shorten the gap. With BoosterBoxSpawnDistance 30, the start is 300 and
		// the end 100, so level 49.5 gives 200, and an ad reward reduces that to 120.
		float startDistance = EccuGenerator.instance.BoosterBoxSpawnDistance * 10;
		float endDistance = startDistance / 3;
		spawnDistance = Mathf.Lerp (startDistance, endDistance, GameInfo.SelectedEpisode.Level / 99f);

        if (GameManager.AdWatchedGiveMoreBoosters)
        {
            spawnDistance = spawnDistance * 0.6f;

        }

		// The tag on child (1,1) marks the ad-reward variant, which starts 30 units ahead of the
		// player.
		if (gameObject.transform.GetChild (1).GetChild(1).gameObject.tag.Equals ("AdWatchedBoosters")) {
			transform.position = new Vector2 (Player.position.x + 30, Player.position.y);
		}
		InvokeRepeating ("CheckDistance", 0.0f, 0.9f);
	}
	
	void CheckDistance()
	{
		if (GameManager.LevelStarted && !GameManager.IsPaused) {

			if ((Player.position - transform.position).x > spawnDistance) {

				transform.position = new Vector2 (Player.position.x + 220, 0);
				// The height above the road gets a random extra of up to
				// BoxRandomMaxYAddedSpawning before the position check.
				offset = SpawnOffsetAboveRoad + Random.Range (0f, randomYOffsetAdded);
				CheckPositionOK (new string[] { "collectablebox" });
				ResetToolboxAndParachute ();
			} else {

				if (boosterbox.gameObject.activeSelf) {

					if ((Player.position - boosterbox.transform.position).x > 300f) {
						boosterbox.CollectAndHide (true);
					}
				}
			}
		}
	}

	void ResetToolboxAndParachute()
	{
		boosterbox.Reset ();
		parachute.Reset ();
	}
}
