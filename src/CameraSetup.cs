/*
 * Sets the main camera's orthographic size once, at start, from the current screen resolution.
 */
using UnityEngine;

public class CameraSetup : MonoBehaviour
{
    private void Start()
    {
        var screenWidth = Screen.width / 2;
        var screenHeight = Screen.height / 2;

        var pixelsToUnits = 1;
        var orthographicSize = (float)(screenWidth) / (screenHeight);

        var currentRatio = (float)Screen.width / Screen.height;

        // With 1920x1080 both ratios are 960/540 ≈ 1.78, so this branch sets size 540 / 2 = 270.
        if (currentRatio >= orthographicSize)
            Camera.main.orthographicSize = screenHeight / 2f / pixelsToUnits;
        else
        {
            var differenceInSize = orthographicSize / currentRatio;
            Camera.main.orthographicSize = screenHeight / 2f / pixelsToUnits * differenceInSize;
        }
    }

}
