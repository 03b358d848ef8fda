using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Trip meter of the game view: counts CarInfo.metersTravelled from where the car started and shows
/// it, or the overtake count during an event; ScaleUp pops the meter on each overtake.
/// </summary>
public class MeterTrip : MonoBehaviour
{
    private static MeterTrip _instance;

    public static MeterTrip instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<MeterTrip>();
            }
            return _instance;
        }
    }

    public Text MeterText;
    public float ScaleStep = 0.3f;

    private Car car;
    private float startPosition;

    void Update()
    {
        // Each run loads the scene again, so a new car means a new start.
        if (Car.instance != null && Car.instance != car)
        {
            car = Car.instance;
            startPosition = car.transform.position.x;
        }

        if (car != null && GameManager.LevelStarted && !GameManager.IsPaused && !GameManager.IsDead)
        {
            float meters = GameManager.CalculateDistance(startPosition, car.transform.position.x);
            if (meters > CarInfo.metersTravelled)
            {
                CarInfo.metersTravelled = meters;
            }
        }

        if (GameInfo.EventGoingOn)
        {
            MeterText.text = GameInfo.OvertakenAmount + "/" + GameInfo.TargetOvertakeAmount;
        }
        else
        {
            MeterText.text = Mathf.Round(CarInfo.metersTravelled) + " m";
        }

        transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one, Time.unscaledDeltaTime * 5f);
    }

    public void ScaleUp(int amount)
    {
        transform.localScale = Vector3.one * (1f + ScaleStep * Mathf.Abs(amount));
    }
}
