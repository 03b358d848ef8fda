/*
 * Caches the first child particle system and plays it whenever a 2D joint on this object breaks.
 */
using UnityEngine;

public class BridgeParticleEnabler : MonoBehaviour
{
    private ParticleSystem BreakingParticle;


    // Use this for initialization
    void Start()
    {
        BreakingParticle = GetComponentInChildren<ParticleSystem>();
    }

    private void OnJointBreak2D(Joint2D brokenJoint)
    {
        BreakingParticle.Play();
    }
}
