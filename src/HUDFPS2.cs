using UnityEngine;

public class HUDFPS2 : MonoBehaviour
{
    float updateRate = 10.0f; // 10 updates per second
    int frameCount = 0;
    float dt = 0.0f;
    float fps = 0.0f;

    int qty = 0;
    float currentAvgFPS = 0;
    float previousAvgFPS = 0;
    float avgfps = 0;

    void Start()
    {
        // Without a GUIText this component switches itself off and never updates.
        if (!GetComponent<GUIText>())
        {
            enabled = false;
            return;
        }
    }

    void Update()
    {
        frameCount++;
        dt += Time.unscaledDeltaTime;
        if (dt > 1.0 / updateRate)
        {
            fps = frameCount / dt;
            frameCount = 0;
            // Zeroed, as frameCount is, so a long frame's time is not carried into the next samples.
            dt = 0.0f;

            //Calculate cumulative moving average of FPS - Cumulative Moving Average
            avgfps = UpdateCumulativeMovingAverageFPS(fps);

            //Show the AVGFPS (CMA - Cumulative Moving Average)
            string text = string.Format("AVGFPS {0:F1}", avgfps);

            // Whole numbers are compared, so a drop smaller than one frame per second stays gray.
            if ((int)avgfps < (int)previousAvgFPS)
                GetComponent<GUIText>().color = Color.red;//Indication of bad FPS
            else
                GetComponent<GUIText>().color = Color.gray;

            GetComponent<GUIText>().text = text;

            previousAvgFPS = avgfps;
        }
    }

    float UpdateCumulativeMovingAverageFPS(float newFPS)
    {
        qty++;
        // Incremental mean: with an average of 60 after 2 samples and a new 30, it becomes 60 +
        // (30 - 60) / 3 = 50.
        currentAvgFPS += (newFPS - currentAvgFPS) / qty;
        return currentAvgFPS;
    }
}
