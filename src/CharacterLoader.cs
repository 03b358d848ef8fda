/*
 * At start, finds the scene object named "Player Character", parents it to this object and gives
 * it this object's position and rotation.
 */
using UnityEngine;

public class CharacterLoader : MonoBehaviour 
{
	public GameObject playerCharacter;

    void Start()
    {
        playerCharacter = GameObject.Find("Player Character");
		playerCharacter.transform.parent = transform;
		playerCharacter.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        playerCharacter.transform.rotation = transform.rotation;

    }
}
