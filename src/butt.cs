/*
 * Empty MonoBehaviour with no members; it adds no behaviour of its own.
 */
using UnityEngine;


public class butt : MonoBehaviour {
    
}
