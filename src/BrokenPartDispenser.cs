/*
 * Throws pooled debris sprites out of a hit point, with the amount of debris growing with the hit
 * force. SpawnBrokenPart collects the PartVariations rows whose hitForceLimit the force reaches.
 * It then draws rows at random, and each draw uses up that row's limit from the force.
 * SpawnFlyingCarPart places a pooled object and launches it. The chosen sprites reach it through
 * the partSprite fields, so these are set just before each call. Start must first find the pool
 * object by name.
 */
using System.Collections.Generic;
using UnityEngine;

public class BrokenPartDispenser : MonoBehaviour
{
    private DynamicPool PartPool;
    private List<Row> mylist;
    private GameObject partGO;
    private Rigidbody2D partGORigidbody;
    private Sprite partSprite;
    private Sprite partSpriteAfterScreenHit;
    [System.Serializable]
    public class Row
    {
        public Sprite sprite;
        public int hitForceLimit;
        public bool hitToScreen;
        public Sprite spriteAfterScreenHit;
    }
    public Row[] PartVariations = new Row[3];

    // Use this for initialization
    void Start()
    {
        PartPool = GameObject.Find("FlyingCarPartsPool").GetComponent<DynamicPool>();
        mylist = new List<Row>();
    }

    

    public void SpawnBrokenPart(float hitforce,Vector2 position, bool carTarget = true)
    {
        if (PartPool)
        {
            foreach (Row part in PartVariations)
            {
                if (part.hitForceLimit <= hitforce)
                {
                    mylist.Add(part);
                }
            }

            // The force sets the number of draws: 35 gives at most 3. The loop stops early once
            // every candidate has been removed.
            for (int i = (int)(hitforce / 10); (i > 0 && mylist.Count > 0); i--)
            {
                int r = Random.Range(0, mylist.Count);
                // Because hitforce shrinks after each draw, a later candidate can fail this check.
                // It is still removed without spawning. With limits 10 and 20 and a force of 35,
                // drawing 20 leaves 15, then 10 spawns, leaving 5.
                if (mylist[r].hitForceLimit <= hitforce)
                {
                    if (carTarget)
                    {
                        partSprite = mylist[r].sprite;
                        partSpriteAfterScreenHit = mylist[r].spriteAfterScreenHit;
                        // The horizontal launch grows with the car's speed and the vertical launch
                        // with the remaining hit force.
                        SpawnFlyingCarPart(position, Vector2.right * (CarInfo.Speed + 1) * Random.Range(.5f, 2f) + Vector2.up * hitforce * Random.Range(.5f, .8f), (Random.Range(-10, 10) * hitforce), mylist[r].hitToScreen);
                    }
                    else
                    {
                        partSprite = mylist[r].sprite;
                        partSpriteAfterScreenHit = mylist[r].spriteAfterScreenHit;
                        SpawnFlyingCarPart(position, Vector2.right * Random.Range(25f, 50f) + Vector2.up * Random.Range(15f, 30f), (Random.Range(-100, 100)), mylist[r].hitToScreen);
                    }

                }
                hitforce -= mylist[r].hitForceLimit;
                mylist.RemoveAt(r);
            }
            // mylist is a reused field, so it is emptied for the next hit.
            mylist.Clear();
        }
    }
    void SpawnFlyingCarPart(Vector2 position, Vector2 force, float torque, bool HitToScreen)
    {
        // When the pool returns null, no part spawns.
        partGO = PartPool.nextThing;
        if (partGO != null)
        {
            partGO.GetComponent<SpriteRenderer>().sprite = partSprite;

            partGO.transform.position = new Vector3(position.x, position.y, partGO.transform.position.z);

            // Pooled objects may lack a body, so one is added on first use.
            if (!partGO.GetComponent<Rigidbody2D>())
            {
                partGORigidbody = partGO.AddComponent<Rigidbody2D>();
            }
            else
            {
                partGORigidbody = partGO.GetComponent<Rigidbody2D>();
            }
            partGORigidbody.AddForce(force, ForceMode2D.Impulse);
            partGORigidbody.AddTorque(torque);
            partGO.GetComponent<ScaleInDuringFlying>().StartToScale(HitToScreen);
            if (HitToScreen)
            {
                partGO.GetComponent<ScaleInDuringFlying>().SpriteAfterScreenHit = partSpriteAfterScreenHit;
            }
        }
    }
}
