/*
 * Base for items placed on the terrain and reused. Placement casts rays from the item to the
 * ground, sets it offset above the hit, clears collected and re-enables its sprite and collider.
 * During the casts the item sits on layer 2, Unity's Ignore Raycast layer, so its own collider is
 * not hit; its layer is restored afterwards. offset and spriteRenderer are protected and not
 * assigned in this class, so they stay 0 and null unless a subclass sets them.
 */
using UnityEngine;

public class ReusableItem : MonoBehaviour {

	Collider2D[] colliders;
	RaycastHit2D[] hits;

	public Transform Player;
	public LayerMask layerToCheck;

	public float firstBoxSpawnDistance;

	protected bool collected = false;
	protected float offset;
	protected SpriteRenderer spriteRenderer;

	public bool firstBoxSpawned = true;

	void Start()
	{
		if (Player == null)
		{
			Player = FindObjectOfType<Car>().transform;
		}
	}

	public void CheckPositionOK(string[] overlappingTags)
	{
		UpdatePositionSafe(gameObject.layer);
		if (CheckOverlapping(overlappingTags, 5f))
		{
			// y is reset to 0 before the next snap; each blocked check moves it another 10 units,
			// e.g. two blocked checks give 20.
			transform.position = new Vector2(transform.position.x + 10f, 0);
			CheckPositionOK(overlappingTags);
		}
	}

	public bool CheckOverlapping(string[] tagsToCompare, float overlapCheckRadius)
	{
		bool retVal = false;

		colliders = Physics2D.OverlapCircleAll(transform.position, overlapCheckRadius, layerToCheck);
		foreach (Collider2D item in colliders)
		{
			for (int i = 0; i < tagsToCompare.Length; i++)
			{
				// Overlaps with colliders under the same root as this item are ignored, so its own
				// parts never count; the first match returns true at once.
				if (item.CompareTag(tagsToCompare[i]) && item.transform.root.GetInstanceID() != transform.root.GetInstanceID())
				{
					retVal = true;
					return retVal;
				}
				else
				{
					retVal = false;
				}
			}
		}

		return retVal;
	}

	/// <summary>
	/// Steep means the two heights differ by more than 6: 10 and 3 is steep, 10 and 4 is not.
	/// </summary>
	public bool CheckSteepPlacement(int previousY, int currentY)
	{
		bool retVal = false;
		if (Mathf.Abs(previousY - currentY) > 6)
		{
			retVal = true;
		}
		return retVal;
	}

	public virtual void UpdatePosition(int currentLayer)
	{
		gameObject.layer = 2;
		RaycastHit2D hit = Physics2D.Raycast(
				transform.position,
				Vector2.up
			);
		// The upward cast lifts an item lying under the surface. Only if the first collider above
		// is not terrain does it cast down, where a collider named New Terrain2D also counts. If
		// neither cast matches, position and state are unchanged.
		if (hit.collider != null && hit.collider.CompareTag("terrain"))
		{
			transform.position = new Vector3(transform.position.x, hit.point.y + offset, transform.position.z);
			collected = false;

			if (spriteRenderer != null)
			{
				spriteRenderer.enabled = true;
			}
			if (GetComponent<Collider2D>() != null)
			{
				GetComponent<Collider2D>().enabled = true;
			}
		}
		else
		{
			hit = Physics2D.Raycast(
				transform.position,
				(Vector2.up * -1)
			);
			if (hit.collider != null && (hit.collider.gameObject.name == "New Terrain2D" || hit.collider.CompareTag("terrain")  ))
			{
				transform.position = new Vector3(transform.position.x, hit.point.y + offset, transform.position.z);
				collected = false;

				if (spriteRenderer != null)
				{
					spriteRenderer.enabled = true;
				} 
				if (GetComponent<Collider2D>() != null)
				{
					GetComponent<Collider2D>().enabled = true;
				}
			}
		}
		gameObject.layer = currentLayer;
	}

	public void UpdatePositionSafe(int currentLayer)
	{
		gameObject.layer = 2;

		// Layer mask 1 limits these casts to the Default layer. Every matching hit is applied in
		// turn, so the item ends at the last matching hit in the array.
		hits = Physics2D.RaycastAll(
				transform.position,
				Vector2.up,
				float.PositiveInfinity,
				1
			);

	
		// The downward cast runs only when nothing on the Default layer lies above, so a
		// non-terrain collider above blocks any placement.
		if (hits.Length > 0)
		{
			for (int i = 0; i < hits.Length; i++)
			{
				if (hits[i].collider.gameObject.name == "New Terrain2D" || hits[i].collider.CompareTag("terrain") || hits[i].collider.CompareTag("terrainObject"))
				{
					transform.position = new Vector2(transform.position.x, hits[i].point.y + offset);
					collected = false;

					if (spriteRenderer != null)
					{
						spriteRenderer.enabled = true;
					}
					if (GetComponent<Collider2D>() != null)
					{
						GetComponent<Collider2D>().enabled = true;
					}
				}
			}
		}
		else
		{
			hits = Physics2D.RaycastAll(
				transform.position,
				Vector2.down,
				float.PositiveInfinity,
				1
			);

			for (int i = 0; i < hits.Length; i++)
			{
				if (hits[i].collider.gameObject.name == "New Terrain2D" || hits[i].collider.CompareTag("terrain") || hits[i].collider.CompareTag("terrainObject"))
				{
					transform.position = new Vector2(transform.position.x, hits[i].point.y + offset);
					collected = false;

					if (spriteRenderer != null)
					{
						spriteRenderer.enabled = true;
					}
					if (GetComponent<Collider2D>() != null)
					{
						GetComponent<Collider2D>().enabled = true;
					}
				}
			}
		}


		gameObject.layer = currentLayer;
	}

}
