/*
 * Advances the particle system by real elapsed time each frame, so it keeps animating even when
 * Time.timeScale is zero.
 */
using UnityEngine;

public class ParticaleAnimator : MonoBehaviour 
{
    double lastTime;
    ParticleSystem particle;

	void Awake () 
    {
        particle = GetComponent<ParticleSystem>();
	}

    void Start()
    {
        lastTime = Time.realtimeSinceStartup;
    }
	
	void Update () 
    {
        float _deltaTime = Time.realtimeSinceStartup - (float)lastTime;
        // Passing restart as false continues from the current state instead of rewinding.
        particle.Simulate(_deltaTime, true, false);

        lastTime = Time.realtimeSinceStartup;
    }
}
