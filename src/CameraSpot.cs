/*
 * Empty component that adds no fields or behaviour to the object carrying it.
 */
using UnityEngine;

public class CameraSpot : MonoBehaviour {
}
