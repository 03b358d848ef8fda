/*
 * Spawns one copy of the assigned NPC prefab at start, parented to this object and matching its
 * position and rotation.
 */
using UnityEngine;
using UnityEngine.UI;

public class NPCCharacterLoader : MonoBehaviour
{

    public GameObject NPCCharacterPrefab;

    void Start()
    {
        GameObject NPCCharacter = Instantiate(NPCCharacterPrefab);
        NPCCharacter.transform.parent = transform;
        NPCCharacter.transform.position = transform.position;
        NPCCharacter.transform.rotation = transform.rotation;
    }

}
