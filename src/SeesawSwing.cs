/*
 * Declares a MonoBehaviour whose Start and Update callbacks both have empty bodies.
 */
using UnityEngine;

public class SeesawSwing : MonoBehaviour {

    void Start()
    {
	
	}
	
	void Update () {
	
	}
}
