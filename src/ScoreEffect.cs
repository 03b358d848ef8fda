using UnityEngine;

/// <summary>
/// +1 in air -effect
/// </summary>
public class ScoreEffect : MonoBehaviour
{
    /// <summary>
    /// Cached in Start so Update does not fetch transform every frame.
    /// </summary>
    private Transform myTransform;
    /// <summary>
    /// Turns true when the play method is called. Used to emulate play/stop callback
    /// </summary>
    private bool isPlaying;
    private Vector3 startSize;
    // Use this for initialization
    void Start()
    {
        myTransform = transform;
        startSize = myTransform.localScale;
    }

    // Update is called once per frame
    void Update()
    {
        if (isPlaying && !GameManager.IsDead)
        {
            // Grows 0.5 per axis per second from startSize, so after 2 seconds a scale of 1
            // becomes 2; growth pauses while GameManager.IsDead is true.
            myTransform.localScale += new Vector3(0.5f, 0.5f, 0.5f) * Time.deltaTime;
        }
    }

    /// <summary>
    /// Restarts the effect.
    /// </summary>
    public void Restart()
    {       
        myTransform.localScale = startSize;
    }

    /// <summary>
    /// Starts the effect.
    /// </summary>
    public void Play()
    {
        isPlaying = true;
    }

    /// <summary>
    /// Stops the effect.
    /// </summary>
    public void Stop()
    {
        isPlaying = false;
        // Stopping always snaps the scale back to startSize so the next Play starts from the
        // original size.
        Restart();
    }
}
