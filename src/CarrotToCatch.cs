/*
 * Moves this object sideways at a set speed while moveCarrot is on and the game is not paused,
 * keeping it a fixed height above the ground. Start places it 40 units behind the first Car found
 * and snaps it to the terrain. During movement it re-snaps only while it is no more than 100 units
 * behind the player.
 */
using UnityEngine;

public class CarrotToCatch : MonoBehaviour
{
	public Transform myTransform;
	public bool moveCarrot;
	Transform Player;

	RaycastHit2D[] hits;

	Vector2 _direction = Vector2.right;

	public Vector2 Direction
	{
		set
		{
			_direction = value;
		}
	}

	float _offset = 10f;
	public float OffsetAboveRoad
	{
		set
		{
			_offset = value;
		}
	}

	float _speed = 40;

	public float Speed
	{
		get
		{
			return _speed;
		}
		set
		{
			_speed = value;
		}
	}

	void Start()
	{
		myTransform = transform;

		if (Player == null)
		{
			Player = FindObjectOfType<Car>().transform;
		}

		myTransform.position = new Vector2(Player.position.x - 40, myTransform.position.y);

		UpdatePosition();
	}

	void Update()
	{
		if (moveCarrot && !GameManager.IsPaused)
		{
			myTransform.Translate(_direction * Time.deltaTime * _speed);

			// Same as x > player.x - 100. Player at 500 and object at 450 gives -50, so it snaps;
			// object at 350 gives 50, so it does not.
			if (Player.position.x - (myTransform.position.x + 100) < 0)
			{
				UpdatePosition();
			}
		}
	}

	/// <summary>
	/// Casts up first: if the first collider above is terrain or terrainObject, the object goes
	/// _offset above that point, lifting it out of the ground. Otherwise it casts down and uses the
	/// first non-trigger terrain hit listed. With no hit the height stays unchanged.
	/// </summary>
	void UpdatePosition()
	{
		RaycastHit2D hit = Physics2D.Raycast(
			myTransform.position,
			Vector2.up
		);
		if (hit.collider != null && (hit.collider.CompareTag("terrain") || hit.collider.CompareTag("terrainObject")))
		{
			myTransform.position = new Vector3(myTransform.position.x, hit.point.y + _offset, myTransform.position.z);
		}
		else
		{
			hits = Physics2D.RaycastAll(
				myTransform.position,
				Vector2.down,
				float.PositiveInfinity
			);
			for (int i = 0; i < hits.Length; i++)
			{
				if (hits[i].collider.CompareTag("terrain") && !hits[i].collider.isTrigger)
				{
					myTransform.position = new Vector2(myTransform.position.x, hits[i].point.y + _offset);
					break;
				}
			}
		}
	}
}
