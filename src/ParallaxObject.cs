/*
 * Moves a background layer by a fraction of the camera's motion to create parallax. Start centres
 * it on the main camera, raised by OffSet. Each LateUpdate, while Follow is on, it translates by
 * the change in SmoothCamera2D's oldCameraPosition since the last frame, scaled per axis.
 */
using UnityEngine;

public class ParallaxObject : MonoBehaviour {

	public bool Follow = true;

	GameObject mainCamera;
	float OldCameraX;
	float OldCameraY;
	Transform myTransform;
	Transform mainCameraTransform;

	SpriteRenderer parallaxSprite;

	/// <summary>
	/// At 1 the layer keeps pace with the camera, at 0 it stays fixed in the world, and negative
	/// values move it the opposite way.
	/// </summary>
	[Range(-1, 2)]
	public float MoveSpeedX;
	[Range(-1, 2)]
	public float MoveSpeedY;

	[Range(-30, 30)]
	public float OffSet;

	void Start()
	{
		mainCamera = Camera.main.gameObject;
		mainCameraTransform = mainCamera.transform;
		OldCameraX = mainCameraTransform.position.x;
		OldCameraY = mainCameraTransform.position.y;

		myTransform = transform;
		myTransform.position = new Vector3(mainCameraTransform.position.x, mainCameraTransform.position.y + OffSet, myTransform.position.z);
	}

	void LateUpdate()
	{
		if (Follow)
		{
			if (OldCameraX != SmoothCamera2D.instance.oldCameraPosition.x || OldCameraY != SmoothCamera2D.instance.oldCameraPosition.y)
			{
				myTransform.Translate(
					Vector2.right * (SmoothCamera2D.instance.oldCameraPosition.x - OldCameraX) * MoveSpeedX
					+ Vector2.up * (SmoothCamera2D.instance.oldCameraPosition.y - OldCameraY) * MoveSpeedY
				);
			}

			// Stored even when nothing moved, so the next frame compares against the latest camera
			// position.
			OldCameraX = SmoothCamera2D.instance.oldCameraPosition.x;
			OldCameraY = SmoothCamera2D.instance.oldCameraPosition.y;
		}
	}
}
