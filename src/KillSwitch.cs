/*
 * Kill sets the car's health to zero through the shared CarHealth instance.
 */
using UnityEngine;

public class KillSwitch : MonoBehaviour {

    public void Kill() {
        CarHealth.instance.Health = 0;
    }
}
