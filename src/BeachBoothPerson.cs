/*
 * Shows a randomly chosen PersonVariations sprite on this object's or a child's SpriteRenderer at
 * start.
 */
using System;
using UnityEngine;

public class BeachBoothPerson : MonoBehaviour
{
    [Serializable]
    public class Row
    {
        public Sprite sprite;
    }

    public Row[] PersonVariations = new Row[0];

    private SpriteRenderer sprite;

    private void Start()
    {
        sprite = GetComponentInChildren<SpriteRenderer>();
        // The exclusive upper bound keeps the index in range, but an empty array gives index 0 and
        // the lookup throws.
        int index = UnityEngine.Random.Range(0, PersonVariations.Length);
        sprite.sprite = PersonVariations[index].sprite;
    }
}
