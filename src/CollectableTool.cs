/*
 * Recycles a toolbox or medkit crate ahead of the player, with the gap and the x shift chosen by
 * the object's tag. A check every 1.1 s relocates it 220 units ahead, plus the shift, once the
 * player is more than spawnDistance past it. toolFixValue carries the configured repair amount.
 */
using UnityEngine;

public class CollectableTool : ReusableItem
{
	[HideInInspector]
	public int toolFixValue;
    private Toolbox toolBox;
    private ToolboxParachute parachute;
    
    private float spawnDistance;
    private float randomXOffsetAdded;

    private float SpawnOffsetAboveRoad = 28.0f;
	void Start() {

        // The height offset is fixed, so it is set once here rather than on each relocation.
        offset = SpawnOffsetAboveRoad;

        if (Player == null) {
			Player = FindObjectOfType<Car> ().transform;
		}

		toolBox = transform.Find ("LandingCollider/Toolbox").GetComponent<Toolbox> ();
		parachute = transform.Find ("Parachute").GetComponent<ToolboxParachute> ();

		toolFixValue = EccuGenerator.instance.ToolFixValue;

		// Any other tag leaves spawnDistance at 0, so the crate moves as soon as the player passes
		// it.
		if (gameObject.tag == "ToolBox") {
			
			randomXOffsetAdded = EccuGenerator.instance.ToolRandomXAddedSpawning;
			spawnDistance = EccuGenerator.instance.ToolSpawnDistance * 10;

		} else if (gameObject.tag == "MedkitBox") {
			
			randomXOffsetAdded = EccuGenerator.instance.MedkitRandomXAddedSpawning;
			spawnDistance = EccuGenerator.instance.MedkitSpawnDistance * 10;

		}
		InvokeRepeating ("CheckDistance", 0.0f, 1.1f);
	}

	void CheckDistance()
	{
		if (GameManager.LevelStarted && !GameManager.IsPaused) {

			if ((transform.position - Player.position).x < -spawnDistance) {
				
				// The configured x shift is added as is, not as a random range.
				transform.position = new Vector2 (Player.position.x + 220 + randomXOffsetAdded, 0);
				CheckPositionOK (new string[]{"collectablebox"});
				ResetToolboxAndParachute ();
			} else {

				if (toolBox.gameObject.activeSelf) {

					if ((Player.position - toolBox.transform.position).x > 300f) {
						toolBox.CollectAndHide (true);
					}
				}
			}
		}
	}

	void ResetToolboxAndParachute()
	{
		toolBox.Reset ();
		parachute.Reset ();
	}
}
