/*
 * Builds endless ground as strips of 100 points. Each GetVerts call samples Perlin noise along the
 * running currentI counter and adds heights from child EndlessGeneratorChild objects named
 * "EndlessChild". In parallel mode every active such child contributes and their heights are
 * summed. Otherwise one unused child is sampled, and when its remaining count drops below 100
 * every child's Used flag flips. Stored continuation points and currentI keep consecutive strips
 * joined.
 */
using UnityEngine;
using System.Collections.Generic;

public class EndlessGeneratorMaster : TerrainBlock 
{
    bool ChangeChildTerrain;

    [Space(10)]
    [Range(-1.0f, 1.0f)]
    public float Amplitude = 0.1f;

    [Range(0.01f, 1.0f)]
    public float AmplitudeMultiplier = 0.05f;
    /// <summary>
    /// Grows by AmplitudeMultiplier for every generated point and is never reset, so noise height
    /// keeps rising along the track.
    /// </summary>
    float heightMultiplier = 1.0f;
    public int AmplMultipDivider = 1000;

    [Space(10)]
    public float Frequency = 10f;

    // Terrain width. this is length what you can see in game space
    int terrainWidth = 100;

    [Space(10)]
    public float Seed = 1;

    [Space(10)]
    public bool ChildsInParallel = true;

    [Space(10)]
    public int currentI;

    public bool randomSeed;

    private Vector2[] points;
    private Vector2[] childPoints;

    /// <summary>
    /// Where each child resumes: the last point it returned, with x advanced by one so the next
    /// strip starts just past it.
    /// </summary>
    Vector2 firstChildTerrain_LastVertexPoint = new Vector2(0, 0);
    Vector2 secondChildTerrain_LastChildVertexPoint = new Vector2(0, 0);

    List<Vector2> newList = new List<Vector2>();

    void Awake()
    {
        if (randomSeed)
        {
            Seed = UnityEngine.Random.Range(0, 5000);
        }

        Width = terrainWidth;
        // Scaled down once in Awake: 10 becomes 0.001, so noise changes slowly across x.
        Frequency = Frequency / 10000;
    }

    public Vector2[] GetVerts(float lastVertexPoint)
    {
        points = new Vector2[Width];
        CountLeft = points.Length;
        // Only the first child's Amplitude is added here, clamped at zero, then subtracted from
        // the 600 baseline, so a positive child amplitude lowers the whole strip.
        float tempAmplitude = 0;

        if (ChildsInParallel)
        {
            foreach (Transform child in transform)
            {
                if (child.gameObject.activeInHierarchy)
                {
                    if (child.name == "EndlessChild" && childPoints == null)
                    {
                        childPoints = child.GetComponent<EndlessGeneratorChild>().GetChildPoints(Width, firstChildTerrain_LastVertexPoint);
                        tempAmplitude += child.GetComponent<EndlessGeneratorChild>().Amplitude;
                        if (tempAmplitude < 0) tempAmplitude = 0;
                        firstChildTerrain_LastVertexPoint = childPoints[childPoints.Length - 1];
                        firstChildTerrain_LastVertexPoint.x++;
                    }
                    else if (child.name == "EndlessChild" && childPoints != null)
                    {
                        Vector2[] secondChildPoints = child.GetComponent<EndlessGeneratorChild>().GetChildPoints(Width, secondChildTerrain_LastChildVertexPoint);
                        for (int i = 0; i < childPoints.Length; i++)
                        {
                            // Heights merge only where both children report the same x. On a
                            // mismatch the point keeps the first child's height and the pair is
                            // logged.
                            if (childPoints[i].x == secondChildPoints[i].x)
                            {
                                childPoints[i].y += secondChildPoints[i].y;
                            }
                            else
                            {
                                Debug.Log("ERROR: ERIT INDEKSIT ...TANA. PELI SEIS JA DEBUGGAAMAAN!!!! " + childPoints[i].x +
                                          " " + secondChildPoints[i].x);
                            }
                        }
                        secondChildTerrain_LastChildVertexPoint = secondChildPoints[secondChildPoints.Length - 1];
                        secondChildTerrain_LastChildVertexPoint.x++;
                    }
                }
            }
        }
        else
        {
            foreach (Transform child in transform)
            {
                if (child.gameObject.activeInHierarchy)
                {
                    EndlessGeneratorChild childClass = child.GetComponent<EndlessGeneratorChild>();
                    if (child.name == "EndlessChild" && childPoints == null && !childClass.Used)
                    {
                        childPoints = childClass.GetChildPoints(Width, firstChildTerrain_LastVertexPoint);
                        tempAmplitude += childClass.Amplitude;
                        if (tempAmplitude < 0) tempAmplitude = 0;
                        firstChildTerrain_LastVertexPoint = childPoints[childPoints.Length - 1];
                        firstChildTerrain_LastVertexPoint.x++;
                        // Fewer than 100 points left is less than one more strip, so the flag
                        // triggers the role swap below.
                        if (childClass.CountLeft < 100)
                        {
                            ChangeChildTerrain = true;
                        }
                    }
                }
            }
            if (ChangeChildTerrain)
            {
                foreach (Transform child in transform)
                {
                    EndlessGeneratorChild childClass = child.GetComponent<EndlessGeneratorChild>();
                    // Every child is toggled, not just the sampled one, so used and unused
                    // children trade roles.
                    if (childClass.Used)
                    {
                        childClass.Used = false;
                    }
                    else childClass.Used = true;
                }
                ChangeChildTerrain = false;
            }
        }

        for (int x = 0; x < Width; x++)
        {
            points[x].x = currentI;
            // Worked example: Amplitude 0.1, noise 0.5 and heightMultiplier 3 give 0.05 * 3 =
            // 0.15, which becomes 600.15 minus tempAmplitude.
            points[x].y = Mathf.PerlinNoise((currentI + Seed) * Frequency, 0) * Amplitude;
            points[x].y *= heightMultiplier;
            points[x].y += 600 - tempAmplitude;
            heightMultiplier += AmplitudeMultiplier;
            currentI++;
        }
        // Shrinks the growth step by one AmplMultipDivider-th per call. With 1000, 0.05 becomes
        // 0.04995.
        AmplitudeMultiplier -= (AmplitudeMultiplier / AmplMultipDivider);

        newList.Clear();

        if (childPoints != null)
        {
            for (int i = 0; i < Width; i++)
            {
                points[i].y += childPoints[i].y;
                newList.Add(points[i]);
            }
            // Cleared so the next call fetches fresh child points.
            childPoints = null;
        }
        else
        {
            for (int i = 0; i < Width; i++)
            {
                newList.Add(points[i]);
            }
        }
        // CountLeft was set to Width above, so it ends at zero.
        CountLeft -= Width;
        CurrentCount += Width;

        return newList.ToArray();
    }
}
