/*
 * Generates a hill profile of Length points once, then hands it out in slices. Each point's Perlin
 * sample uses the previous height and an octave factor that grows by 0.1 per point. The sample is
 * then scaled by Height and lifted by lastVertexPoint.
 */
using UnityEngine;
using System.Collections.Generic;

public class HillGenerator2000 : TerrainBlock 
{
    public int Length;

    [Range(-1.0f,1.0f)]
    public float Height;
    public float Scale;
    public float Operator;
    private int pointCount;

    private Vector2[] points;
    private float previousHeight;
    private float octave = 1;

    void Awake()
    {
        Width = Length;
    }

    public Vector2[] GetVerts(int count, float lastVertexPoint)
    {
        // Points are built on the first call only. Later calls just advance CurrentCount through
        // them.
        if(points == null)
        {
            Width = Length;
            points = new Vector2[Length];
            CountLeft = points.Length;

            octave = 1;
            for(int x = 0; x < Length; x++)
            {
                points[x] = Noise(x,previousHeight,lastVertexPoint);
                previousHeight = points[x].y;
                octave += 0.1f;
            }
        }

        List<Vector2> newList = new List<Vector2>();

        for(int i = CurrentCount; i < CurrentCount+count; i++)
        {
            newList.Add(points[i]);
        }
        CountLeft -= count;
        CurrentCount += count;

        return newList.ToArray();
    }

    private Vector2 Noise(float index, float y, float offset)
    {
        float noiseHeight = Scale + y * 2;
        
    	// Example: index 0 with Scale 10 samples x at 0.1.
    	float yPos = Mathf.PerlinNoise((index+1) / Scale, y / noiseHeight) * octave;
    		yPos *= Height;

        return new Vector2(index, yPos + offset);
    }
}
