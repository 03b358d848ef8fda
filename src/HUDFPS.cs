using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

/// <summary>
/// Displays the average frame rate over each updateInterval; it disables itself without a GUIText.
/// </summary>
public class HUDFPS : MonoBehaviour
{
    public float updateInterval = 0.5f;

    private float accum;
    private int frames;
    private float timeleft;

    void Start()
    {
        if (!GetComponent<GUIText>())
        {
            enabled = false;
            return;
        }

        timeleft = updateInterval;
    }

    void Update()
    {
        timeleft -= Time.unscaledDeltaTime;
        // Summing per-frame rates and dividing by frames gives the mean instantaneous FPS, in real
        // time, so a pause (timeScale 0) neither stops the interval nor divides zero by zero.
        accum += 1f / Time.unscaledDeltaTime;
        ++frames;

        // Interval ended - update GUI text and start new interval
        if (timeleft <= 0.0)
        {
            float fps = accum / frames;
            GetComponent<GUIText>().text = string.Format("FPS {0:F0}", fps);

            timeleft = updateInterval;
            accum = 0.0f;
            frames = 0;
        }
    }
}
