/*
 * Hands out a hand-placed terrain shape in slices and turns on its decoration objects. GetVerts
 * returns stored Vertices, two for each requested count, and advances the shared counters.
 * CreateObjectPool shows the sprites and collider of each TerrainObject and shifts it by a start
 * offset.
 */
using UnityEngine;
using System.Collections.Generic;

public class DrawnBlock : TerrainBlock 
{
	public Vector3[] Vertices;
	private Vector3[] points;
	private bool _isObjectPoolCreated = false; 

	public bool IsObjectPoolCreated
	{
		get {return _isObjectPoolCreated;}
	}

	public TerrainObject[] Objects;

	void Start () 
	{

	}

	public Vector2[] GetVerts(int count, float lastVertexPoint)
	{
		// The first call starts CountLeft at Width. For example, CurrentCount 3 with count 2 reads
		// Vertices[6..9], which gives four points with z dropped.
		if(points == null)
		{
			CountLeft = Width;
			points = Vertices;
		}

		List<Vector2> newList = new List<Vector2>();

		for(int i = CurrentCount*2; i < (CurrentCount*2)+(count*2); i++)
		{
			newList.Add(points[i]);
		}
		CurrentCount += count;
		CountLeft -= count;
		
		return newList.ToArray();
	}

	public void CreateObjectPool(Vector2 startPoint)
	{		
		foreach(TerrainObject terrainObject in Objects)
		{
			Collider2D tempCollider = terrainObject.GetComponent<Collider2D>();

			if(tempCollider == null)
			{
				tempCollider = terrainObject.GetComponentInChildren<Collider2D>();
			}

			foreach(SpriteRenderer spriteRenderer in terrainObject.gameObject.GetComponentsInChildren<SpriteRenderer>())
			{
				spriteRenderer.enabled = true;
			}

			if(tempCollider != null) tempCollider.enabled = true;

			// The offset is added to the current position, so a second call moves the objects
			// again.
			terrainObject.transform.position += new Vector3(startPoint.x, startPoint.y);
		}
		_isObjectPoolCreated = true;
	}
}
