using UnityEngine;

/// <summary>
/// The level's wind: the cars read its multipliers (negative horizontal wind pushes back).
/// </summary>
public class windgenerator : MonoBehaviour
{
    public static windgenerator instance;

    public float horizontalWindForceMultiplier = -0.1f;
    public float verticalWindForceMultiplier = 0.05f;

    void Awake()
    {
        instance = this;
    }
}
