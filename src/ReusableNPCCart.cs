/*
 * An AI cart that is moved back near the player instead of being destroyed. Start caches its
 * renderers, bodies and colliders and schedules CheckDistance. Each check may respawn the cart
 * ahead of the player, hide it when it is far behind, push it when it is far ahead, or fire a horn
 * event. During an event each check also counts net overtakes in GameInfo. Respawning snaps the
 * cart onto terrain through CheckCarPosition, then ResetCar renames it and re-enables what HideCar
 * turned off.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

public class ReusableNPCCart : ReusableItem
{
    public delegate void NPCOverTakeSound();
    /// <summary>
    /// These events are static, so listeners hear from every cart.
    /// </summary>
    public static event NPCOverTakeSound OnNpcOvertake;

    public delegate void PlayerOverTakeSound();
    public static event PlayerOverTakeSound OnPlayerOvertake;

    public delegate void NPCPlaysHorn();
    public static event NPCPlaysHorn OnHorny;

    private SpriteRenderer[] sprites;
    private Rigidbody2D[] rb;
    private Rigidbody2D baseRb;
    private Collider2D[] npcColliders;
    private Transform baseTransform;
    private Transform myTransform;
    private RaycastHit2D[] hits;

    private bool overtaken;
    private bool spawned;
    private bool overtakenSoundPlayed;
    private bool hornPlayed;

    public GameObject NamePlate;
    public GameObject NamePlateDup;

    private int spawnOffset;

    /// <summary>
    /// Distances along x: respawn when more than 250 behind, hide when more than 200 behind, push
    /// when more than 260 ahead.
    /// </summary>
    float spawnDistance = 250;
    float metersBehindToDisable = 200;
    float tooFarFarAway = 260;

    /// <summary>
    /// While this is true and an event is running, the next check places the cart once and then
    /// clears the flag.
    /// </summary>
    public bool Spawn = true;
    private string[] randomNames = { "Jimbo", "Max", "Bob", "Al", "Timmy", "Arnold", "George", "Sammy", "Diana", "Kimmy", "Peggy" };

    void Start()
    {
        offset = 10;

        if (Player == null)
        {
            Player = FindObjectOfType<Car>().transform;
        }

        if (sprites == null)
        {
            // Renderers tagged as colorable parts or hubcaps are left out, so HideCar and ResetCar
            // never toggle them.
            sprites = GetComponentsInChildren<SpriteRenderer>().Where(x => !x.gameObject.tag.Equals(("ColorablePart")) && !x.gameObject.tag.Equals(("AiHubcapRear")) && !x.gameObject.tag.Equals(("AiHubcapFront"))).ToArray();
        }
        if (rb == null)
        {
            rb = GetComponentsInChildren<Rigidbody2D>();
            // This first body found receives the impulses and supplies the velocity used by the
            // horn check.
            baseRb = GetComponentInChildren<Rigidbody2D>();
        }
        if (npcColliders == null)
        {
            npcColliders = GetComponentsInChildren<Collider2D>();
        }

        baseTransform = transform.FindChild("Base");
        myTransform = transform;
        // All distance, horn and overtake logic runs from here every half second, starting at once
        // rather than each frame.
        InvokeRepeating("CheckDistance", 0, 0.5f);
    }

    void CheckDistance()
    {

        if (GameManager.LevelStarted)
        {
            if (GameInfo.EventGoingOn && Spawn)
            {
                CheckCarPosition(new string[] { "collectablebox", "ai_player" });
                ResetCar();
                Spawn = false;
            }
            // Respawn case: the cart is more than 250 behind the player or below y 0. It moves 200
            // ahead at y 0 and snaps to terrain before ResetCar.
            if ((baseTransform.position - Player.position).x < -spawnDistance ||
                 baseTransform.position.y < 0)
            {
                transform.position = new Vector2(Player.position.x + 200, 0);
                CheckCarPosition(new string[] { "collectablebox", "ai_player" });
                ResetCar();
            }
            else
            {
                // distance logic
                if (gameObject.activeSelf && (Player.position - baseTransform.position).x > metersBehindToDisable)
                {
                    // A cart between 200 and 250 behind is hidden where it stands. Clearing
                    // spawned stops horn and overtake checks until the next respawn.
                    spawned = false;
                    HideCar();
                }
                else if ((baseTransform.position - Player.position).x > tooFarFarAway)
                {
                    // More than 260 ahead: during an event the cart is moved back to 200 ahead and
                    // kicked left; otherwise it only gets a left and upward impulse.
                    if (GameInfo.EventGoingOn)
                    {
                        transform.position = new Vector2(Player.position.x + 200, 0);
                        CheckCarPosition(new string[] { "collectablebox", "ai_player" });
                        ResetCar();
                        baseRb.AddForce(Vector2.left * 100, ForceMode2D.Impulse);
                    }
                    else
                    {
                        // push npc hat away if its too far away from player.
                        baseRb.AddForce((Vector2.left * 300) + (Vector2.up * 80), ForceMode2D.Impulse);
                    }
                }

                /* NPC honks */
                else if (spawned && !hornPlayed)
                {
                    // The horn needs the player 3 to 22 units ahead of the cart, with
                    // CarInfo.Speed minus the cart's x velocity under 5. It is allowed again after
                    // 5 seconds.
                    if (((Player.position - baseTransform.position).x) > 3)
                    {
                        if (((Player.position - baseTransform.position).x) < 22)
                        {
                            if (CarInfo.Speed - baseRb.velocity.x < 5)
                            {

                                hornPlayed = true;
                                OnHorny();
                                StartCoroutine(resetHornPlayed(5));
                            }
                        }
                    }
                }
                /* end honk */
            }

            // overtaken flips each time the player passes or is passed, so OvertakenAmount counts
            // net passes. Once it reaches the target, EventTargetReached holds it there.
            if (spawned && GameInfo.EventGoingOn)
            {
                if (!overtaken)
                {
                    if (baseTransform.position.x < Player.position.x)
                    {

                        overtaken = true;

                        // Once the target is reached the count and meter freeze, but the sound
                        // still plays. With a target of 3, the third net pass sets
                        // EventTargetReached, and a later loss leaves the count at 3.
                        if (!GameInfo.EventTargetReached)
                        {
                            GameInfo.OvertakenAmount++;
                            GameInfo.EventTargetReached = GameInfo.OvertakenAmount >= GameInfo.TargetOvertakeAmount;
                            MeterTrip.instance.ScaleUp(1);
                        }

                        // One flag serves both directions and is reset after 1 second here or 3
                        // seconds on an NPC pass, so quick swaps do not replay sounds.
                        if (!overtakenSoundPlayed)
                        {
                            overtakenSoundPlayed = true;
                            OnPlayerOvertake();
                            StartCoroutine(resetOvertakeSound(1));
                        }

                    }
                }
                if (overtaken)
                {
                    if (baseTransform.position.x > Player.position.x)
                    {
                        overtaken = false;

                        if (!GameInfo.EventTargetReached)
                        {
                            GameInfo.OvertakenAmount--;
                            MeterTrip.instance.ScaleUp(-1);
                        }

                        if (!overtakenSoundPlayed)
                        {
                            overtakenSoundPlayed = true;
                            OnNpcOvertake();
                            StartCoroutine(resetOvertakeSound(3));
                        }
                    }
                }
            }
        }
        else
        {
            // Before the level starts, a cart that falls below -10 is reset where it is.
            if (myTransform.position.y < -10)
            {
                ResetCar();
            }
        }
    }



    IEnumerator resetOvertakeSound(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        overtakenSoundPlayed = false;
    }

    IEnumerator resetHornPlayed(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        hornPlayed = false;
    }

    void CheckCarPosition(string[] overlappingTags)
    {
        // The cart snaps to terrain first. If tagged objects overlap it, it moves 30 to 39 units
        // further ahead and CheckPositionOK is called with the same tags.
        UpdateNPCPosition(gameObject.layer);

        if (CheckOverlapping(overlappingTags, 5))
        {
            transform.position = new Vector2(transform.position.x + 30 + Random.Range(0, 10), 0);
            CheckPositionOK(overlappingTags);
        }

    }

    void UpdateNPCPosition(int currentLayer)
    {
        // While casting, the root object sits on layer 2, Unity's Ignore Raycast layer, and mask 1
        // limits hits to the Default layer.
        gameObject.layer = 2;
        // The upward cast finds terrain above a cart that is under the ground and lifts the cart
        // to offset above that point.
        hits = Physics2D.RaycastAll(transform.position, Vector2.up, Mathf.Infinity, 1);
        if (hits.Length > 0)
        {
            for (int i = 0; i < hits.Length; i++)
            {

                if (hits[i].collider.CompareTag("terrain"))
                {
                    if (hits[i].collider.isTrigger == false)
                    {

                        transform.position = new Vector2(transform.position.x, hits[i].point.y + offset);
                        gameObject.layer = currentLayer;
                        break;

                    }
                }
            }
        }

        // The downward cast runs from the possibly lifted position and sets the final height at
        // offset above the first non-trigger terrain hit.
        hits = Physics2D.RaycastAll(transform.position, Vector2.down, Mathf.Infinity, 1);
        if (hits.Length > 0)
        {
            for (int i = 0; i < hits.Length; i++)
            {
                if (hits[i].collider.CompareTag("terrain"))
                {
                    if (hits[i].collider.isTrigger == false)
                    {
                        transform.position = new Vector2(transform.position.x, hits[i].point.y + offset);
                        gameObject.layer = currentLayer;
                        break;


                    }
                }
            }

        }
        gameObject.layer = currentLayer;
    }

    public void HideCar()
    {
        // Stops the cart showing, colliding and simulating while it is out of view. It needs Start
        // to have filled npcColliders and rb first.
        if (sprites != null)
        {
            foreach (SpriteRenderer sprite in sprites)
            {
                if (sprite)  sprite.enabled = false;
            }
        }

        foreach (Collider2D collider in npcColliders)
        {
            if (collider) collider.enabled = false;
        }

        foreach (Rigidbody2D body in rb)
        {
            if (body) body.isKinematic = true;
        }
    }

    void ResetCar()
    {
        string name = generateRandomName();
        NamePlate.GetComponent<TextMesh>().text = name;
        NamePlateDup.GetComponent<TextMesh>().text = name;

        // spawned turns horn and overtake handling back on. Setting overtaken to false treats the
        // cart as ahead of the player, so passing it counts again.
        spawned = true;
        overtaken = false;

        AiCarPartsBreaker[] npcParts;
        npcParts = GetComponentsInChildren<AiCarPartsBreaker>();
        for (int i = 0; i < npcParts.Length; i++)
        {
            npcParts[i].UpdateGraphics(false,false,new Vector2(0,0));
        }
        // The Base child goes back to the root's origin and stands upright again.
        baseTransform.localRotation = Quaternion.identity;
        baseTransform.localPosition = Vector2.zero;

        foreach (SpriteRenderer sprite in sprites)
        {
            if (sprite) sprite.enabled = true;
        }

        foreach (Collider2D collider in npcColliders)
        {
            if (collider) collider.enabled = true;
        }
        
        foreach (Rigidbody2D body in rb)
        {
            if (body) body.isKinematic = false;
        }
        CustomizationManager.instance.HandleNpcCustomization(gameObject);
    }


    string generateRandomName()
    {
        string randomName = string.Empty;
        // Integer Random.Range excludes its maximum, so the suffix runs from 1000 to 9998. Both
        // name plates get the same text.
        randomName = randomNames[Random.Range(0, randomNames.Length)] + Random.Range(1000, 9999);
        return randomName;
    }
}
