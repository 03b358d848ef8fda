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
        this.sprite = this.GetComponentInChildren<SpriteRenderer>();
        // Integer Range excludes the maximum, so index is 0..Length-1; needs one entry.
        int num = UnityEngine.Random.Range(0, this.PersonVariations.Length);
        this.sprite.sprite = this.PersonVariations[num].sprite;
    }
}
