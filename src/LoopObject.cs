using UnityEngine;

/// <summary>
/// Endless background from a row of equal-width child sprites: the sprite that falls off one side
/// is moved to the other, with indices treated as a ring.
/// </summary>
public class LoopObject : MonoBehaviour {

	Transform myTransform;
	Transform cameraTransform;

	Transform[] sprites;

	float spriteWidth;

	int leftMostSprite;
	int rightMostSprite;

	// Use this for initialization
	void Start () {
		myTransform = transform;

		// Children must start in left-to-right order, and there must be at least one with a
		// SpriteRenderer.
		sprites = new Transform[myTransform.childCount];
		for (int i = 0; i < myTransform.childCount; ++i)
		{
			sprites[i] = myTransform.GetChild(i);
		}

		rightMostSprite = sprites.Length - 1;
		spriteWidth = sprites[0].GetComponent<SpriteRenderer>().bounds.size.x;
		
		GameObject mainCam = GameObject.Find("Main Camera");
		if (mainCam != null)
		{
			cameraTransform = mainCam.transform;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Once the leftmost sprite is more than 2.5 widths left of the camera it jumps a full row
		// to the right, e.g. 4 sprites 10 wide move it 40 units.
		if (sprites[leftMostSprite].position.x < cameraTransform.position.x - (spriteWidth * 2.5f))
		{
			sprites[leftMostSprite].position = new Vector3
			(
				(sprites[leftMostSprite].position.x + (spriteWidth * sprites.Length)),
				sprites[leftMostSprite].position.y, // Reposition the sprite to the right hand side
				myTransform.position.z // Set this so it follows the parents transform
			);
			leftMostSprite++;
			rightMostSprite++;

			// Make sure we're not out of bounds in the array
			if (leftMostSprite >= sprites.Length)
			{
				leftMostSprite = 0;
			}
			if (rightMostSprite >= sprites.Length)
			{
				rightMostSprite = 0;
			}
		}
		// Otherwise, check whether the camera has moved past leftmost sprite edge by the width of one sprite, but we haven't caught the right sprite yet
		else if(sprites[leftMostSprite].position.x + spriteWidth > cameraTransform.position.x)
		{
			sprites[rightMostSprite].position = new Vector3
			(
				(sprites[leftMostSprite].position.x - spriteWidth),
				sprites[leftMostSprite].position.y, // Reposition the sprite to the left of leftsprite edge by one spritewidth
				myTransform.position.z // Set this so it follows the parents transform
			);
			leftMostSprite--;
			rightMostSprite--;

			// Make sure we're not out of bounds in the array
			if (leftMostSprite < 0)
			{
				leftMostSprite = sprites.Length -1;
			}
			if (rightMostSprite < 0)
			{
				rightMostSprite = sprites.Length -1;
			}
		}
	}


}
