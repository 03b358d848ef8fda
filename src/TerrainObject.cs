/*
 * Empty component that DrawnBlock uses to find objects to enable and offset.
 */
using UnityEngine;

public class TerrainObject : MonoBehaviour {
}
