/*
 * Marks one wheel of an AI car as grounded or airborne on the root's shared AiCarInfo, with the
 * wheel's own tag choosing whether the front or rear flag is written. Terrain collisions clear
 * isAir and the matching flag. A downward raycast every 0.5 seconds sets that flag when the ground
 * is more than one unit away.
 */
using UnityEngine;

public class AiTire : MonoBehaviour
{
    private string currentTire;
    private bool fireIgnited;

    private AiCarInfo myAiCarInfo;

    // Use this for initialization
    void Start()
    {
        currentTire = this.gameObject.tag;
        InvokeRepeating("RayCast", 0f, 0.5f);
        myAiCarInfo = this.transform.root.GetComponentInChildren<AiCarInfo>();
    }


    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "terrain" || coll.gameObject.tag == "terrainObject")
        {
            myAiCarInfo.isAir = false;

            switch (currentTire)
            {
                case "AiFrontTire":
                    myAiCarInfo.isFrontAir = false;
                    break;
                case "AiRearTire":
                    myAiCarInfo.isRearAir = false;
                    break;
            }
        }

    }

    void RayCast()
    {
        // Inverting the mask makes the ray ignore the listed layers and stop at the first collider
        // on any other layer; tags other than the two wheel names leave every flag untouched.
        int layer = ~LayerMask.GetMask("TransparentFx", "Ignore Raycast", "Water", "UI", "Wheel", "Frame", "Head", "Scroll", "Terrain", "NPCFrame");
        RaycastHit2D hit = Physics2D.Raycast(this.transform.position, -Vector2.up, Mathf.Infinity, layer);
        if (hit.collider != null)
        {
            float distR = Vector2.Distance(hit.point, this.transform.position);
            switch (currentTire)
            {
                case "AiFrontTire":
                    if (distR > 1)
                    {
                        myAiCarInfo.isFrontAir = true;
                    }
                    break;
                case "AiRearTire":
                    if (distR > 1)
                    {
                        myAiCarInfo.isRearAir = true;
                    }
                    break;
            }
        }
    }
}
