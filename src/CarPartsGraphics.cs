/*
 * Holds part variations, three slots by default, each a sprite, a damage value and a collider
 * offset and radius.
 */
using System;
using UnityEngine;

public class CarPartsGraphics : MonoBehaviour
{

    public Row[] PartVariations = new Row[3];


    [Serializable]
    public class Row
    {
        public Sprite sprite;
        public int damage;
        public Vector2 colliderOffset;
        public float colliderRadius;
    }
}
