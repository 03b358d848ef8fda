/*
 * Gives the car a booster when it drives into this box. Start copies the inspector rows into
 * availableBoosters and keyList, so both must be filled before any collect call. OnTriggerEnter2D
 * picks the collect path by this object's tag. Collect picks a random booster, applies its effect
 * through BoosterHandler, sends an analytics event and adds the booster's sprite to the game UI.
 * CollectPrizeBoosters does the same, but GameManager flags can replace the random pick. A
 * separate magnet-area contact only retargets the parent LandingBox.
 */
using System.Collections.Generic;
using UnityEngine;


public class Boosterbox : CollectableBox
{

    /// <summary>
    /// Keys of availableBoosters, so that a random index can select one; it needs at least one
    /// entry before Collect or CollectPrizeBoosters runs.
    /// </summary>
    private List<Enums.BoosterItems> keyList;
    [System.Serializable]
    public struct Row
    {
        public Sprite sprite;
        public Enums.BoosterItems booster;
    }
    /// <summary>
    /// Each booster value may appear only once here, because Start adds every row to a dictionary
    /// keyed by booster.
    /// </summary>
    public Row[] boosters = new Row[1];
    private Dictionary<Enums.BoosterItems, Sprite> availableBoosters = new Dictionary<Enums.BoosterItems, Sprite>();

    void Start()
    {
        if (sprites == null)
        {
            sprites = GetComponentsInChildren<SpriteRenderer>();
        }
        if (landingBox == null)
        {
            landingBox = GetComponentInChildren<LandingBox>();
        }
        initPosition = transform.localPosition;
        initRotation = transform.rotation;

        foreach (Row x in boosters)
        {
            // Dictionary.Add throws on a repeated key, so a duplicated booster row stops Start at
            // this point.
            availableBoosters.Add(x.booster, x.sprite);
        }
        keyList = new List<Enums.BoosterItems>(availableBoosters.Keys);

    }
    private void OnTriggerEnter2D(Collider2D collider)
    {

        // The two branches exclude each other by tag, and both ignore the magnet-area collider,
        // which is handled below.
        if (gameObject.tag.Equals("AdWatchedBoosters") && collider.transform.root.CompareTag(("Car Container")) && !collider.CompareTag("prizeMagnetArea"))
        {
            CollectPrizeBoosters();

        }
        if (gameObject.tag != "AdWatchedBoosters" && collider.transform.root.CompareTag(("Car Container")) && !collider.CompareTag("prizeMagnetArea"))
        {
            Collect();


        }
        if (!collected)
        {

            // Only an uncollected box, and only while BoosterHandler.prizeMagnet is set, has its
            // parent LandingBox pointed at the magnet collider's object; the parent must have a
            // LandingBox.
            if (collider.CompareTag("prizeMagnetArea") && BoosterHandler.prizeMagnet)
            {
                transform.parent.GetComponent<LandingBox>().target = collider.gameObject;
            }
        }

    }

    /// <summary>
    /// Runs only while collected is false.
    /// </summary>
    public void CollectPrizeBoosters()
    {
        if (!(collected))
        {
            target = null;
            CollectAndHide();
            Enums.BoosterItems booster = keyList[Random.Range(0, keyList.Count)];
            BoosterHandler.lastBooster = booster;
            // With the ad-reward flag set, the first call forces PrizePicker and sets
            // GiveSecondBooster; the next call forces ImmortalityOneShot, destroys the two
            // EndlessManager objects and clears both flags.
            if (GameManager.BoxRewardAdWatchedGiveBoosters)
            {
                booster = Enums.BoosterItems.PrizePicker;
                BoosterHandler.lastBooster = booster;
                if (GameManager.GiveSecondBooster)
                {
                    booster = Enums.BoosterItems.ImmortalityOneShot;
                    BoosterHandler.lastBooster = booster;
                }

                if (GameManager.BoxRewardAdWatchedGiveBoosters && GameManager.GiveSecondBooster)
                {
                    Destroy(EndlessManager.instance.GO);
                    Destroy(EndlessManager.instance.GO1);
                    GameManager.BoxRewardAdWatchedGiveBoosters = false;
                    GameManager.GiveSecondBooster = false;
                }
                else
                {
                    GameManager.GiveSecondBooster = true;
                }
            }
            // Only these two boosters have effects here; any other random pick is still added to
            // the UI, with no effect applied.
            switch (booster)
            {
                case Enums.BoosterItems.PrizePicker:
                    Bellaria.AnalyticsSystem.CustomAnalyticEvents.SendCustomData("GameEvent", "game_box", "PrizePicker");
                    BoosterHandler.increasePrizeMagnetRadius();
                    break;
                case Enums.BoosterItems.ImmortalityOneShot:
                    Bellaria.AnalyticsSystem.CustomAnalyticEvents.SendCustomData("GameEvent", "game_box", "ImmortalityOneShot");
                    BoosterHandler.Immortality(10f);
                    break;
            }

            // The indexer throws if the chosen booster has no row, so PrizePicker and
            // ImmortalityOneShot need rows whenever the ad flag can be set.
            UIManagerGame.instance.addNewBooster(availableBoosters[booster], booster);

        }


    }

    /// <summary>
    /// Runs only while collected is false.
    /// </summary>
    public void Collect()
    {
        if (!(collected))
        {
            target = null;
            CollectAndHide();
            Enums.BoosterItems booster = keyList[Random.Range(0, keyList.Count)];
            BoosterHandler.lastBooster = booster;
            switch (booster)
            {

                case Enums.BoosterItems.SpeedBonus:
                    Bellaria.AnalyticsSystem.CustomAnalyticEvents.SendCustomData("GameEvent", "game_box", "Speed");
                    BoosterHandler.SpeedBoost(30f);
                    break;
                case Enums.BoosterItems.GlideBonus:
                    Bellaria.AnalyticsSystem.CustomAnalyticEvents.SendCustomData("GameEvent", "game_box", "Glide");
                    BoosterHandler.GlideBoost(30f);
                    break;
                case Enums.BoosterItems.Downforce:
                    Bellaria.AnalyticsSystem.CustomAnalyticEvents.SendCustomData("GameEvent", "game_box", "DownForce");
                    BoosterHandler.DownForceBoost(30f);
                    break;
                case Enums.BoosterItems.LandingBoost:
                    Bellaria.AnalyticsSystem.CustomAnalyticEvents.SendCustomData("GameEvent", "game_box", "Landing");
                    BoosterHandler.LandingBoost(60f);
                    break;
                case Enums.BoosterItems.BoosterOneShot:
                    Bellaria.AnalyticsSystem.CustomAnalyticEvents.SendCustomData("GameEvent", "game_box", "BoostOneShot");
                    BoosterHandler.Booster(1f);
                    break;
                case Enums.BoosterItems.FlyingOneShot:
                    // During the CopterMode mutator, FlyingOneShot applies no effect and sends no
                    // event.
                    if (BobEventManager.instance.CurrentMutator != BobEventManager.MutatorType.CopterMode)
                    {
                        Bellaria.AnalyticsSystem.CustomAnalyticEvents.SendCustomData("GameEvent", "game_box", "FlyingOneShot");
                        BoosterHandler.flyToMoon(10f);
                    }
                    break;
                case Enums.BoosterItems.PrizePicker:
                    Bellaria.AnalyticsSystem.CustomAnalyticEvents.SendCustomData("GameEvent", "game_box", "PrizePicker");
                    BoosterHandler.increasePrizeMagnetRadius();
                    break;
                case Enums.BoosterItems.LevelTripBonus:
                    Bellaria.AnalyticsSystem.CustomAnalyticEvents.SendCustomData("GameEvent", "game_box", "LevelTripBonus");
                    // Additive: two pickups raise the multiplier by 0.2 in total.
                    BoosterHandler.levelTripMultiplier += 0.1f;
                    break;
                case Enums.BoosterItems.DamageReducer:
                    Bellaria.AnalyticsSystem.CustomAnalyticEvents.SendCustomData("GameEvent", "game_box", "DamageReducer");
                    BoosterHandler.DamageReducer(5f, 60f);
                    break;
                case Enums.BoosterItems.ImmortalityOneShot:
                    Bellaria.AnalyticsSystem.CustomAnalyticEvents.SendCustomData("GameEvent", "game_box", "ImmortalityOneShot");
                    BoosterHandler.Immortality(15f);
                    break;
            }

            // The UI entry is skipped only when an event is running and FlyingOneShot was rolled
            // under CopterMode; CopterMode without GameInfo.EventGoingOn still adds the icon.
            if (!(GameInfo.EventGoingOn && booster == Enums.BoosterItems.FlyingOneShot && BobEventManager.instance.CurrentMutator == BobEventManager.MutatorType.CopterMode))
                UIManagerGame.instance.addNewBooster(availableBoosters[booster], booster);
        }


    }





}
