using UnityEngine;
using UnityEngine.UI;

public class NPCCharacterLoader : MonoBehaviour
{

    public GameObject NPCCharacterPrefab;

    void Start()
    {
        // Spawns one character per loader, parented to this object and placed at its position and
        // rotation.
        GameObject NPCCharacter = Instantiate(NPCCharacterPrefab);
        NPCCharacter.transform.parent = transform;
        NPCCharacter.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        NPCCharacter.transform.rotation = transform.rotation;
    }

}
