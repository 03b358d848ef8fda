using UnityEngine;


/// <summary>
/// This class holds only screenshotQuality. Start is empty, so it captures nothing itself.
/// </summary>
public class takeScreenshot : MonoBehaviour {

    public int screenshotQuality = 1;
    // Use this for initialization
    void Start() {

    }
}
