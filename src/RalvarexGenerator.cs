using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Road generator of a level. Starting at the StartpointBlock, it keeps the ground built
/// DrawDistance ahead of the car, one "New Terrain2D" edge collider (tag terrain) per chunk:
/// flat while drawFlatTerrain is set (the menu, and the run-up), otherwise from the level's
/// TerrainBlocks in order - DrawnBlock and HillGenerator2000 until spent, then the endless
/// EndlessGeneratorMaster. Chunks far behind the car are removed.
/// </summary>
public class RalvarexGenerator : MonoBehaviour
{
    public static RalvarexGenerator instance;

    public bool drawFlatTerrain = true;
    public TerrainBlock[] Blocks;
    public int FlatStartLength = 300;
    public int ChunkPoints = 100;
    public float DrawDistance = 300f;
    public float RemoveDistance = 400f;

    private Vector2 lastPoint;
    private Vector2 blockStart;
    private Vector2 endlessOffset;
    private bool endlessStarted;
    private int blockIndex;
    private Queue<EdgeCollider2D> chunks = new Queue<EdgeCollider2D>();

    void Awake()
    {
        instance = this;

        if (Blocks == null || Blocks.Length == 0)
        {
            Blocks = GetComponentsInChildren<TerrainBlock>();
        }

        StartpointBlock startpoint = GetComponentInChildren<StartpointBlock>();
        lastPoint = startpoint != null ? (Vector2)startpoint.transform.position : (Vector2)transform.position;

        // The run-up is flat either way, so it is there before any pickup looks for the road.
        float runUpEnd = lastPoint.x + FlatStartLength;
        while (lastPoint.x < runUpEnd)
        {
            AddChunk(FlatPoints());
        }
    }

    void Update()
    {
        float carX = Car.instance != null ? Car.instance.transform.position.x : lastPoint.x - DrawDistance;

        while (lastPoint.x < carX + DrawDistance)
        {
            AddChunk(drawFlatTerrain ? FlatPoints() : BlockPoints());
        }

        while (chunks.Count > 1 && chunks.Peek().points[chunks.Peek().points.Length - 1].x < carX - RemoveDistance)
        {
            Destroy(chunks.Dequeue().gameObject);
        }
    }

    List<Vector2> FlatPoints()
    {
        List<Vector2> points = new List<Vector2>();
        for (int i = 1; i <= ChunkPoints; i++)
        {
            points.Add(new Vector2(lastPoint.x + i, lastPoint.y));
        }
        return points;
    }

    List<Vector2> BlockPoints()
    {
        List<Vector2> points = new List<Vector2>();
        if (blockIndex >= Blocks.Length)
        {
            return FlatPoints();
        }

        TerrainBlock block = Blocks[blockIndex];
        if (block.CurrentCount == 0)
        {
            blockStart = new Vector2(lastPoint.x + 1f, lastPoint.y);
        }

        if (block is EndlessGeneratorMaster)
        {
            // Its points are absolute and join end to end, so one offset joins them to the road.
            Vector2[] verts = ((EndlessGeneratorMaster)block).GetVerts(lastPoint.y);
            if (!endlessStarted)
            {
                endlessStarted = true;
                endlessOffset = blockStart - verts[0];
            }
            foreach (Vector2 vert in verts)
            {
                points.Add(vert + endlessOffset);
            }
        }
        else if (block is HillGenerator2000)
        {
            // x counts from 0 over the block, y already carries on from the given height.
            int left = block.CurrentCount == 0 ? block.Width : block.CountLeft;
            foreach (Vector2 vert in ((HillGenerator2000)block).GetVerts(Mathf.Min(ChunkPoints, left), lastPoint.y))
            {
                points.Add(new Vector2(blockStart.x + vert.x, vert.y));
            }
        }
        else if (block is DrawnBlock)
        {
            // Vertices and Objects are drawn from the block's start; each step is a pair of
            // vertices of which the first lies on the surface.
            DrawnBlock drawnBlock = (DrawnBlock)block;
            if (drawnBlock.Width == 0)
            {
                drawnBlock.Width = drawnBlock.Vertices.Length / 2;
            }
            if (!drawnBlock.IsObjectPoolCreated)
            {
                drawnBlock.CreateObjectPool(blockStart);
            }
            int left = block.CurrentCount == 0 ? block.Width : block.CountLeft;
            Vector2[] verts = drawnBlock.GetVerts(Mathf.Min(ChunkPoints, left), lastPoint.y);
            for (int i = 0; i < verts.Length; i += 2)
            {
                points.Add(blockStart + verts[i]);
            }
        }

        if (!(block is EndlessGeneratorMaster) && (block.CountLeft <= 0 || points.Count == 0))
        {
            blockIndex++;
        }
        return points.Count > 0 ? points : FlatPoints();
    }

    void AddChunk(List<Vector2> points)
    {
        points.Insert(0, lastPoint);

        GameObject terrain = new GameObject("New Terrain2D");
        terrain.tag = "terrain";
        terrain.transform.SetParent(transform);
        terrain.transform.position = Vector3.zero;
        EdgeCollider2D edge = terrain.AddComponent<EdgeCollider2D>();
        edge.points = points.ToArray();
        chunks.Enqueue(edge);

        lastPoint = points[points.Count - 1];
    }
}
