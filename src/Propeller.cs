using UnityEngine;

/// <summary>
/// Propeller trigger that stops flight through BoosterHandler when it touches an object whose root
/// is tagged terrain or that is itself tagged terrainObject, unless the CopterMode mutator is
/// active.
/// </summary>
public class Propeller : MonoBehaviour
{
    private Collider2D propellerColli;

    public static Propeller instance;

    private void Start()
    {
        instance = this;
        propellerColli = GetComponent<Collider2D>();
        // Starts disabled, so terrain contact has no effect until ToggleCollider(true) is called.
        propellerColli.enabled = false;
    }

    public void ToggleCollider(bool value)
    {
        propellerColli.enabled = value;
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.transform.root.CompareTag("terrain") || collision.gameObject.CompareTag("terrainObject"))
        {
            if (BobEventManager.instance.CurrentMutator != BobEventManager.MutatorType.CopterMode)
            {
                BoosterHandler.instance.FlyDisabler();
            }
        }
    }
}
