/*
 * In Start it applies the chosen sorting layer, by enum name, and sorting order to any
 * MeshRenderer, ParticleSystem renderer or SpriteRenderer on this object. ExecuteInEditMode makes
 * this also happen in the editor.
 */
using UnityEngine;
using SpriteLayer = Enums.SpriteLayer;

[ExecuteInEditMode]
public class SpriteLayerSetter : MonoBehaviour 
{
	public SpriteLayer SpriteLayer;
	public int SortingNumber;

	// Use this for initialization
	void Start () 
	{
		if (GetComponent<MeshRenderer>() != null)
		{
			// Enum names must match the sorting layer names set up in the project.
			GetComponent<MeshRenderer>().sortingLayerName = SpriteLayer.ToString();
			GetComponent<MeshRenderer>().sortingOrder = SortingNumber;
		}

		if (GetComponent<ParticleSystem>() != null)
		{
			GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerName = SpriteLayer.ToString();
			GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = SortingNumber;
		}

		if(GetComponent<SpriteRenderer>() != null)
		{
			GetComponent<SpriteRenderer>().sortingLayerName = SpriteLayer.ToString();
			GetComponent<SpriteRenderer>().sortingOrder = SortingNumber;
		}
	}
}
