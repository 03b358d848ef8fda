using UnityEngine;

/// <summary>
/// One noise layer that EndlessGeneratorMaster adds onto its road: Length points per round, each
/// between 0 and Amplitude high.
/// </summary>
public class EndlessGeneratorChild : MonoBehaviour
{
    public float Amplitude = 20f;
    public float Frequency = 0.02f;
    public int Length = 1000;
    public bool Used;
    public int CountLeft { get; set; }

    private float seed;

    void Awake()
    {
        CountLeft = Length;
        seed = Random.Range(0f, 5000f);
    }

    /// <summary>
    /// x values carry on from lastVertexPoint.x, and so does the noise: a spent layer starts a new round
    /// where the last one ended.
    /// </summary>
    public Vector2[] GetChildPoints(int count, Vector2 lastVertexPoint)
    {
        if (CountLeft < count)
        {
            CountLeft = Length;
        }

        Vector2[] points = new Vector2[count];
        for (int i = 0; i < count; i++)
        {
            float x = lastVertexPoint.x + i;
            points[i] = new Vector2(x, Mathf.PerlinNoise((x + seed) * Frequency, 0f) * Amplitude);
        }
        CountLeft -= count;
        return points;
    }
}
