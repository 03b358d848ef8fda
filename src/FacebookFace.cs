/*
 * Value-type record pairing a name and profile texture with a float score.
 */
using UnityEngine;

public struct FacebookFace {
	public string Name;
	public Texture2D ProfilePicture;
	public float Score;
}
