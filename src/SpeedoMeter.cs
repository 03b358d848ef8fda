/*
 * Every 0.1 seconds, starting after one second, shows the car's speed divided by 1.2 with no
 * decimals.
 */
using UnityEngine;


using UnityEngine.UI;

public class SpeedoMeter : MonoBehaviour 
{
    public Text SpeedoMeterText;

    void Start()
    {
        InvokeRepeating("FixedUpdateLol", 1f, 0.1f);
    }

    void FixedUpdateLol()
    {
        SpeedoMeterText.text = ((Car.instance.GetComponent<Rigidbody2D>().velocity.magnitude) / 1.2).ToString("f0");
    }
}
