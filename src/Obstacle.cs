using UnityEngine;

/// <summary>
/// Settings of one flying obstacle, filled by the dispensers and applied by FlyingObstacle.
/// </summary>
[System.Serializable]
public class Obstacle
{
    public Vector2 position;
    public Vector2 scale = Vector2.one;
    public float mass = 1f;
    public float linearDrag;
    public float angularDrag;
    public float gravity = 1f;
    public bool roundObject;
    public float colliderRadius = 0.5f;
    public bool squareObject;
    public float sideLength = 1f;
    public float bounciness;
    public bool breakable;
    public Bellaria.FMOD.BellariaSound sound;
    public float soundParameter;
}
