/*
 * Spawns pooled flying obstacles ahead of the car, but only when a running event uses the cow-mode
 * mutator. In that case it disables the regular FlyingObstaclesDispenser. Start schedules
 * ObstacleSpawner to repeat from 10 seconds on. Each call during gameplay with speed above 30
 * picks a random unlocked variation, dresses a pooled object from that Row and enables it with an
 * Obstacle description. As distance grows the spawn interval shrinks, and the repetition is
 * rescheduled each time.
 */
using UnityEngine;
using System.Collections.Generic;

public class EventObstacleDispenser : MonoBehaviour {

	Transform Player;
	DynamicPool ObstaclePool;

	public float obstacleSpawnInterval = 1;       // How long between each spawn.
	public float minSpawnInterval = 1;
	public float distanceToDecreaseInterval = 100;

	/// <summary>
	/// Current spawn interval; starts at obstacleSpawnInterval and is lowered by ObstacleSpawner.
	/// </summary>
	float tempInterval;

	GameObject obstacleGO;

	/// <summary>
	/// One configurable obstacle variation: sprite and scale, physics values, collider shape,
	/// unlock distance, and an optional sound with its parameter.
	/// </summary>
	[System.Serializable]
	public class Row
	{
		public Sprite sprite;
		public Vector2 spriteScale = Vector2.one;

		public float mass = 1;
		public float linearDrag = 0.1f;
		public float angularDrag = 0.1f;

		public float gravity = 1;

		public float distanceLimit;

		public bool roundObject;
		public float colliderRadius = 0.5f;

		public bool squareObject;
		public float squareSideLength = 1f;
		public float bounciness;

		public bool breakable;

		[FMODUnity.EventRef]
		public string sound;
		[Tooltip("0 - 1. If over 1, then randomized between 0 and 1")]
		public float soundParameter;
	}

	public Row[] ObstacleVariations = new Row[3];

	/// <summary>
	/// Unlocked variations for the current call, rebuilt on every spawn.
	/// </summary>
	List<Row> mylist = new List<Row>();

	/// <summary>
	/// Distance in meters at which the interval is next lowered; it advances by
	/// distanceToDecreaseInterval only when a reduction happens.
	/// </summary>
	float tempDistanceToReach = 100;

	void Start()
	{
		if (BobEventManager.instance.CurrentMutator == BobEventManager.MutatorType.CowMode && GameInfo.EventGoingOn)
		{
			FlyingObstaclesDispenser _flyingObstaclesDispenser = FindObjectOfType<FlyingObstaclesDispenser>();

			_flyingObstaclesDispenser.enabled = false;

			if (Player == null)
			{
				Player = FindObjectOfType<Car>().transform;
			}

			if (ObstaclePool == null)
			{
				ObstaclePool = GetComponent<DynamicPool>();
			}

			tempInterval = obstacleSpawnInterval;

			InvokeRepeating("ObstacleSpawner", 10, tempInterval);
		}
	}

	void ObstacleSpawner()
	{
		if (GameManager.currentUIState == Enums.UIState.Game && CarInfo.Speed > 30f)
		{
			mylist.Clear();
			for (int i = 0; i < ObstacleVariations.Length; i++)
			{
				// Only variations whose distanceLimit has been reached are eligible; if none are,
				// nothing is spawned.
				if (ObstacleVariations[i].distanceLimit <= CarInfo.metersTravelled)
				{
					mylist.Add(ObstacleVariations[i]);
				}
			}

			// The int overload excludes the max, giving 0..Count-1. With an empty list it returns
			// 0, but that index goes unused because no pooled object is taken.
			int selectedVariationIndex = UnityEngine.Random.Range(0, mylist.Count);

			obstacleGO = mylist.Count > 0 ? ObstaclePool.nextThing : null;

			if (obstacleGO != null)
			{
				
				obstacleGO.GetComponentInChildren<SpriteRenderer>().sprite = mylist[selectedVariationIndex].sprite;
				obstacleGO.transform.FindChild("Sprite").transform.localScale = mylist[selectedVariationIndex].spriteScale;

				// The pooled object's CowScript and Football are switched on or off by the chosen
				// sprite's name on every reuse. That means each pooled object needs both
				// components.
				if (obstacleGO.GetComponentInChildren<SpriteRenderer>().sprite.name == "object-random-small-cow")
				{
					obstacleGO.GetComponent<CowScript>().enabled = true;
					obstacleGO.GetComponent<CowScript>().initCow();
				}
				else
				{
					obstacleGO.GetComponent<CowScript>().enabled = false; 
				}

				if (obstacleGO.GetComponentInChildren<SpriteRenderer>().sprite.name == "object-random-football")
				{
					obstacleGO.GetComponent<Football>().enabled = true;				
				} 
				else
				{
					obstacleGO.GetComponent<Football>().enabled = false; 
				}

				// Spawn x is 120 units ahead of the player at y 0. soundParameter starts at 0 and
				// is changed below only for sounds with a nonzero parameter.
				Obstacle o = new Obstacle
				{
					position = new Vector2(Player.position.x + 120f, 0),
					mass = mylist[selectedVariationIndex].mass,
					linearDrag = mylist[selectedVariationIndex].linearDrag,
					angularDrag = mylist[selectedVariationIndex].angularDrag,
					gravity = mylist[selectedVariationIndex].gravity,
					roundObject = mylist[selectedVariationIndex].roundObject,
					colliderRadius = mylist[selectedVariationIndex].colliderRadius,
					squareObject = mylist[selectedVariationIndex].squareObject,
					sideLength = mylist[selectedVariationIndex].squareSideLength,
					bounciness = mylist[selectedVariationIndex].bounciness,
					breakable = mylist[selectedVariationIndex].breakable,
					soundParameter = 0f
				};

				
				// A soundParameter of 0 means a plain sound. Above 1 draws a new random value in
				// 0–1 for each spawn. Anything else is passed through as set.
				if (mylist[selectedVariationIndex].sound != string.Empty)
				{
					if (mylist[selectedVariationIndex].soundParameter != 0)
					{
						o.sound = new Bellaria.FMOD.BellariaSound(mylist[selectedVariationIndex].sound, "sex", false);

						if (mylist[selectedVariationIndex].soundParameter > 1)
						{
							o.soundParameter = UnityEngine.Random.Range(0, 1f);
						}
						else
						{
							o.soundParameter = mylist[selectedVariationIndex].soundParameter;
						}
					}
					else
					{
						o.sound = new Bellaria.FMOD.BellariaSound(mylist[selectedVariationIndex].sound);
					}
					
				}
				else
				{
					o.sound = null;
				}

				o.scale = mylist[selectedVariationIndex].spriteScale;

				obstacleGO.GetComponent<FlyingObstacle>().SpawnedByAI = false;
				obstacleGO.GetComponent<FlyingObstacle>().EnableObject(o);
			}

			// Once distance passes the threshold and the interval is still above minSpawnInterval,
			// the interval drops by 5%, floored at 0.5. For example, 2 becomes 1.9, then 1.805 at
			// the next threshold. The last step can land slightly below minSpawnInterval.
			if (CarInfo.metersTravelled > tempDistanceToReach && tempInterval > minSpawnInterval)
			{
				// Cancelling before the new InvokeRepeating keeps only one repeating schedule
				// active.
				CancelInvoke("ObstacleSpawner");

				tempInterval -= tempInterval*0.05f;

				if (tempInterval < 0.5f)
				{
					tempInterval = 0.5f;
				}

				tempDistanceToReach += distanceToDecreaseInterval;

				InvokeRepeating("ObstacleSpawner", tempInterval, tempInterval);
			}
		}
	}
}
