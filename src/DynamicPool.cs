using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pool of Size copies of Prefab, made once. nextThing hands out a free copy, activated, or null
/// when all are in use; a copy's PoolMember hands it back when the copy is disabled.
/// </summary>
public class DynamicPool : MonoBehaviour
{
    public GameObject Prefab;
    public int Size = 10;

    private Queue<GameObject> freeThings = new Queue<GameObject>();

    void Awake()
    {
        // The copies are made inactive, so their Awake and OnEnable run only when handed out.
        bool prefabActive = Prefab.activeSelf;
        Prefab.SetActive(false);
        for (int i = 0; i < Size; i++)
        {
            GameObject thing = Instantiate(Prefab);
            thing.transform.SetParent(transform);
            PoolMember member = thing.GetComponent<PoolMember>();
            if (member == null)
            {
                member = thing.AddComponent<PoolMember>();
            }
            member.pool = this;
            freeThings.Enqueue(thing);
        }
        Prefab.SetActive(prefabActive);
    }

    public GameObject nextThing
    {
        get
        {
            while (freeThings.Count > 0)
            {
                GameObject thing = freeThings.Dequeue();
                if (thing != null && !thing.activeSelf)
                {
                    thing.SetActive(true);
                    return thing;
                }
            }
            return null;
        }
        set
        {
            freeThings.Enqueue(value);
        }
    }
}
