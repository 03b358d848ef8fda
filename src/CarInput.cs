using UnityEngine;

/// <summary>
/// The player's pedals on the keyboard: right arrow or D is gas, left arrow or A is brake and
/// reverse. Writes Car.Direction only when a pedal changes, as Car reshapes the held value itself.
/// </summary>
public class CarInput : MonoBehaviour
{
    private Car car;
    private bool gas;
    private bool brake;

    void Start()
    {
        car = GetComponentInChildren<Car>();
    }

    void Update()
    {
        bool inGame = GameManager.currentUIState == Enums.UIState.Game;
        bool gasDown = inGame && (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D));
        bool brakeDown = inGame && (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A));

        if (gasDown != gas || brakeDown != brake)
        {
            // A new press gives the one-shot turning impulse in the air.
            if ((gasDown && !gas) || (brakeDown && !brake))
            {
                car.TurningImpulse = true;
            }
            gas = gasDown;
            brake = brakeDown;
            car.Direction = (gas ? 1f : 0f) - (brake ? 1f : 0f);
        }
    }
}
