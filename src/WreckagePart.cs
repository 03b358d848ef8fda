/*
 * Wreckage piece that pairs itself with a smaller, inactive copy when it starts. On a hit, the
 * original shrinks to 70% of its size and activates the copy at its own position. Either piece
 * then hides itself after up to three seconds, or as soon as it falls below y 0 unless the game is
 * paused. Each time a piece is enabled, it picks a random sprite and a random mirror.
 */
using UnityEngine;

public class WreckagePart : MonoBehaviour
{
	public Sprite[] sprites;
	bool wreckageSpatter;

	GameObject wreckageSpatterGO;
	Vector3 halfScale;
	Vector3 fullScale;

	BoxCollider2D boxcollider;
	SpriteRenderer spriteRenderer;

	void Awake()
	{
		if (!wreckageSpatter)
		{
			if (Random.value > 0.5f)
			{
				fullScale = transform.localScale;
			}
			else
			{
				fullScale = new Vector2(-transform.localScale.x, transform.localScale.y);
			}
			halfScale = transform.localScale * 0.7f;
		}
		boxcollider = GetComponent<BoxCollider2D>();
		spriteRenderer = GetComponent<SpriteRenderer>();
	}

	void Start()
	{
		if (!wreckageSpatter)
		{
			wreckageSpatterGO = Instantiate(transform.gameObject);
			wreckageSpatterGO.transform.parent = transform.parent;
			// Set before the copy first runs Start, so the copy never clones itself.
			wreckageSpatterGO.GetComponent<WreckagePart>().wreckageSpatter = true;
			wreckageSpatterGO.GetComponent<WreckagePart>().halfScale = halfScale;
			wreckageSpatterGO.GetComponent<WreckagePart>().fullScale = fullScale;
			wreckageSpatterGO.transform.localScale = halfScale;

			wreckageSpatterGO.SetActive(false);
		}
	}

	void OnEnable()
	{
		boxcollider.enabled = true;

		if (!wreckageSpatter)
		{
			transform.localScale = fullScale;
		}
		else
		{
			transform.localScale = halfScale;
			if (Random.value > 0.5f)
			{
				transform.localScale = new Vector2(-transform.localScale.x, transform.localScale.y);
			}
		}

		// The upper bound is excluded, so any sprite can be picked; the array must not be empty.
		spriteRenderer.sprite = sprites[Random.Range(0, sprites.Length)];
	}

	void Update()
	{
		//if below ground y<0
		if (transform.position.y < 0 && !GameManager.IsPaused)
		{
			//wreckage vanish
			wreckageVanisher();
		}

	}

	void OnCollisionEnter2D(Collision2D coll)
	{

		if (!wreckageSpatter)
		{
			transform.localScale = halfScale;

			//go spatter
			if (wreckageSpatterGO && !wreckageSpatterGO.activeSelf)
			{
				wreckageSpatterGO.transform.position = transform.position;
				wreckageSpatterGO.SetActive(true);
			}

			// Each new hit restarts the random delay of 0 to 3 seconds.
			CancelInvoke("wreckageVanisher");
			Invoke("wreckageVanisher", Random.value * 3);
		}
		else
		{
			CancelInvoke("wreckageVanisher");
			Invoke("wreckageVanisher", Random.value * 3);
		}
	}

	public void wreckageVanisher()
	{
		gameObject.SetActive(false);
	}

	void OnDisable()
	{
		boxcollider.enabled = false;
		// Drops any pending vanish call, so it cannot fire after the piece is enabled again.
		CancelInvoke();
	}
};
