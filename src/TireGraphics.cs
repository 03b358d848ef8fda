/*
 * Holds a tire's damage stages, each pairing a health threshold with sprite, anchor, radius and
 * hubcap flag.
 */
using UnityEngine;

public class TireGraphics : MonoBehaviour {

    [System.Serializable]
    public class Row {
        public Sprite sprite;
        public int damage;
        public Vector2 JointAnchor;
        public float colliderRadius;
        public bool releaseHubcap;
    }

    public Row[] WheelVariations = new Row[3];
}
