/*
 * Base for terrain generators: a Width, plus counters of points handed out and points remaining.
 */
using UnityEngine;

public abstract class TerrainBlock: MonoBehaviour 
{
	[HideInInspector]
	public int Width;
	public int CurrentCount {get; set;}
	public int CountLeft {get; set;}
}
