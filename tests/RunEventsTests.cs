/*
 * Drives real runs to check what happens on the road: jumps and flips, pickups and boosters,
 * falling crates, hits that break parts and wheels, self-destruct, and breakable road objects.
 * Drive() starts a run from the menu and clears the FMOD play log, so sound asserts only see what
 * follows. Jump, Hit, Touch and Place move the car or a pickup by hand, or send a collision
 * message straight to a part, then step time so the game reacts. Pickups are found by their scene
 * names, and a booster box can be limited to one booster by swapping its private list through
 * reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FMODUnity;
using UnityEngine;
using Xunit;

public class RunEventsTests
{
    /// <summary>
    /// The car's parent also holds the tires, so moving it moves the whole car.
    /// </summary>
    static Transform Root => Car.instance.transform.parent;
    static GameEvents Events => UnityEngine.Object.FindObjectOfType<GameEvents>();
    /// <summary>
    /// The first edge collider tagged terrain serves as the ground in made-up hits.
    /// </summary>
    static EdgeCollider2D Ground => UnityEngine.Object.FindObjectsOfType<EdgeCollider2D>().First(e => e.CompareTag("terrain"));

    static void Drive(bool gas = true)
    {
        GameBoot.Start();
        PlayerProgression.NewPlayerTutorialPlayed = true;
        GameBoot.Step(3);
        Events.PlayButtonClick();
        GameBoot.Step(2);
        // With gas false the car stands still, for tests that move things around it.
        Input.SetKey(KeyCode.RightArrow, gas);
        GameBoot.Step(2);
        RuntimeManager.Played.Clear();
    }

    // Lifts the car 60 units with the gas off and lets it fall, spinning at the angular velocity that turns it by `degrees`
    // under its angular drag (the total turn is the velocity over the drag); returns after the landing.
    static void Jump(float degrees)
    {
        Input.SetKey(KeyCode.RightArrow, false);
        Root.position += new Vector3(0, 60, 0);
        Rigidbody2D body = Car.instance.GetComponent<Rigidbody2D>();
        // For example, 360 degrees with an angular drag of 2 gives 720 degrees per second.
        body.angularVelocity = degrees * body.angularDrag;
        bool flew = false;
        // This runs up to 300 steps of 0.02 s, which is 6 s. It stops on the first landed frame
        // after at least one frame in the air.
        for (int i = 0; i < 300 && !(flew && CarInfo.playerLanded); i++, GameBoot.Step(0.02f)) flew |= !CarInfo.playerLanded;
        GameBoot.Step(0.1f);
    }

    static void Hit(Transform part, Collider2D with, float speed)
    {
        Collider2D own = part.GetComponent<Collider2D>();
        // This builds a collision whose relative velocity points straight down at the given speed,
        // with one contact at the part's position and an upward normal. The 0.5 s step lets damage
        // or detaching play out.
        part.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(with, own, new Vector2(0, -speed), new ContactPoint2D(own.transform.position, Vector2.up)));
        GameBoot.Step(0.5f);
    }

    /// <summary>
    /// Child 1 under LandingCollider holds the pickup's collider and box script.
    /// </summary>
    static Transform Box(string pickup) => GameObject.Find(pickup).transform.Find("LandingCollider").GetChild(1);

    // Puts the pickup 5 units ahead of the car, which drives into it.
    static void Touch(string pickup)
    {
        Place(pickup, 5);
        GameBoot.Step(1);
    }

    // Moves the pickup to the car's road height, `ahead` units ahead, and resets its box as its respawn does.
    static void Place(string pickup, float ahead)
    {
        GameObject.Find(pickup).transform.position = Root.position + new Vector3(ahead, 0, 0);
        // Reset readies the box to be collected again, for example after an earlier Touch.
        Box(pickup).GetComponent<CollectableBox>().Reset();
    }

    static void OnlyBooster(Enums.BoosterItems booster)
    {
        // keyList is private, so reflection replaces it with a one-item list; the next box then
        // gives only this booster.
        typeof(Boosterbox).GetField("keyList", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .SetValue(Box("Booster Box").GetComponent<Boosterbox>(), new List<Enums.BoosterItems> { booster });
    }

    [Fact]
    public void JumpWithAFlipLandsWithBoostFlipBonusAndJumpLength()
    {
        Drive();
        Jump(360);
        // One full turn counts one flip, shows a +10 bonus, plays the boost landing and damages
        // the rear shock in the fall.
        Assert.Equal(1, PlayerProgression.Statsit.Flips);
        Assert.Equal("+10", GameObject.Find("Flipbonus Count Text").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Contains("event:/SFX/LandingBoost", RuntimeManager.Played);
        Assert.True(Car.instance.transform.Find("Rear Shock").GetComponent<TireBreaker>().Health < 100); // the hard landing
        Assert.True(CarInfo.metersJumped > 5f);
        // The jump length is stored rounded to one decimal, and this first jump sets the record.
        Assert.Equal(Math.Round(CarInfo.metersJumped, 1), CarInfo.metersJumped, 5);
        Assert.Equal(CarInfo.metersJumped, PlayerProgression.LongJumpRecord);
    }

    [Fact]
    public void SpinEitherWayCountsOneFlipPerFullTurn()
    {
        Drive();
        // 720 degrees each way gives two flips per jump in either direction, four in all.
        Jump(720);
        Jump(-720);
        Assert.Equal(4, PlayerProgression.Statsit.Flips);
    }

    // Short hops add up to no jump; a jump left by Home is not landed in the next run.
    [Fact]
    public void ShortHopsMakeNoJumpAndAJumpLeftUnlandedEndsWithItsRun()
    {
        Drive(gas: false);
        bool jumped = false;
        // Six drops of 0.8 units at 5 units per second, each followed by 0.5 s of steps; none of
        // them may count as a jump.
        for (int i = 0; i < 6; i++)
        {
            Root.position += new Vector3(0, 0.8f, 0);
            Car.instance.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -5); // 0.1 s in the air
            for (int k = 0; k < 25; k++, GameBoot.Step(0.02f)) jumped |= CarInfo.playerJumped;
        }
        Assert.False(jumped);

        // A real fall begins, and the run is left through pause and home before it lands.
        Root.position += new Vector3(0, 60, 0);
        GameBoot.Step(0.5f);
        Events.OnPauseButtonClick();
        Events.OnHomeButtonClick();
        GameBoot.Step(3);
        Events.PlayButtonClick();
        GameBoot.Step(3);
        // The next run neither records that jump nor carries over its length.
        Assert.Equal(0f, PlayerProgression.LongJumpRecord);
        Assert.Equal(0f, CarInfo.metersJumped);
    }

    [Fact]
    public void RoadPickupsGiveBoxHealthRepairAndBooster()
    {
        Drive();
        Touch("Gift Box");
        Assert.Equal(1, PlayerProgression.PacketCount);
        Assert.Equal(1, Car.instance.CollectedBoxesThisSession);
        CarHealth.instance.Health = 50;
        Touch("Medkit");
        // The medkit adds 10 health, from 50 to 60.
        Assert.Equal(60, CarHealth.instance.Health);
        CarPartsBreaker frame = Car.instance.transform.Find("Body").GetComponent<CarPartsBreaker>();
        frame.Health = 40;
        Touch("Toolbox");
        // The toolbox repairs the frame by 30, from 40 to 70.
        Assert.Equal(70, frame.Health);
        OnlyBooster(Enums.BoosterItems.SpeedBonus);
        Touch("Booster Box");
        // The speed bonus sets the boost factor to 1.4 and adds one icon to the booster panel.
        Assert.Equal(1.4f, BoosterHandler.speedBoost);
        Assert.Equal(1, UIManagerGame.instance.boostersPanel.childCount);
    }

    [Fact]
    public void RepeatBoosterRunsItsFullTimeAndMissedBoxesMakeNoCollectSound()
    {
        GameBoot.Start();
        PlayerProgression.NewPlayerTutorialPlayed = true;
        GameBoot.Step(3);
        Events.PlayButtonClick();
        GameBoot.Step(2);
        // A toolbox left 310 behind the standing car is hidden without the collect sound.
        Place("Toolbox", -310);
        RuntimeManager.Played.Clear();
        GameBoot.Step(1.5f);
        // A disabled collider means the box is gone, and the asserts show it went without the
        // collect sound.
        Assert.False(Box("Toolbox").GetComponent<Collider2D>().enabled);
        Assert.DoesNotContain("event:/SFX/ItemCollect", RuntimeManager.Played);

        UnityEngine.Object.FindObjectOfType<FlyingObstaclesDispenser>().enabled = false; // no crate ends the run
        Input.SetKey(KeyCode.RightArrow, true);
        OnlyBooster(Enums.BoosterItems.SpeedBonus);
        Touch("Booster Box");
        // After 10 s a second speed booster is taken while the first one is running.
        GameBoot.Step(10);
        Touch("Booster Box");
        UnityEngine.Object.FindObjectOfType<CollectableBooster>().CancelInvoke(); // no further booster box on the road
        // The booster is still active 25 s later. Within 6 s more it ends and its panel icon is
        // removed.
        GameBoot.Step(25);
        Assert.True(BoosterHandler.speedBoostBool);
        GameBoot.Step(6);
        Assert.False(BoosterHandler.speedBoostBool);
        Assert.Equal(0, UIManagerGame.instance.boostersPanel.childCount);
    }

    [Fact]
    public void CratesDroppedAheadFallOnTheRoadAndHitTheCar()
    {
        Drive();
        // Crates now fall every 0.5 s, and within 4 s one must land on the car and lower its
        // health.
        UnityEngine.Object.FindObjectOfType<FlyingObstaclesDispenser>().obstacleSpawnInterval = 0.5f;
        GameBoot.Step(4);
        Assert.True(CarHealth.instance.Health < 100);
    }

    [Fact]
    public void HitsBreakPartsAndWheelsAndSelfDestructEndsTheRun()
    {
        Drive();
        Transform body = Car.instance.transform;
        // A hit at 40 against the ground damages the body part.
        Hit(body.Find("Body"), Ground, 40);
        Assert.True(body.Find("Body").GetComponent<CarPartsBreaker>().Health < 100);
        Transform rear = Root.Find("Rear Tire");
        // The rear shock struck by its own tire at 80 loses that tire: the tire is flagged dead
        // and unparented.
        Hit(body.Find("Rear Shock"), rear.GetComponent<Collider2D>(), 80);
        Assert.False(CarInfo.RearTireAlive);
        Assert.Null(rear.parent);
        Hit(body.Find("Head"), Ground, 10);
        // Even a light hit of 10 on the head plays the hit particles.
        Assert.True(body.Find("Head").GetComponent<HeadCollision>().hitParticle.GetComponent<ParticleSystem>().isPlaying);
        GameObject bouncer = new GameObject("Bouncer", typeof(BoxCollider2D), typeof(Bouncer));
        // Staying on a bouncer takes 10 from the front shock.
        bouncer.SendMessage("OnCollisionStay2D", new Collision2D(body.Find("Body").GetComponent<Collider2D>(), bouncer.GetComponent<Collider2D>()));
        GameBoot.Step(0.2f);
        Assert.Equal(90, body.Find("Front Shock").GetComponent<TireBreaker>().Health);

        // The first self-destruct click is followed by resume. The second pause gets two clicks,
        // and two breakers end up in the list.
        Events.OnPauseButtonClick();
        Events.OnSelfdestructButtonClick();
        Events.OnResumeButtonClick();
        Events.OnPauseButtonClick();
        Events.OnSelfdestructButtonClick();
        Events.OnSelfdestructButtonClick();
        Assert.Equal(2, Events.CarPartsBreakers.Count);
        // The car is still alive 3 s on. By 9 s it is dead, with health at zero or below and the
        // explosion sound played.
        GameBoot.Step(3);
        Assert.False(GameManager.IsDead);
        GameBoot.Step(6);
        Assert.True(GameManager.IsDead);
        Assert.True(CarHealth.instance.Health <= 0);
        Assert.Contains("event:/SFX/Explode", RuntimeManager.Played);
    }

    // A road object breaks once, whatever part of a car touches it again.
    [Fact]
    public void RoadObjectBreaksOnceWhateverTouchesItAgain()
    {
        Drive(gas: false);
        GameObject castle = new GameObject("Sand Castle", typeof(BoxCollider2D), typeof(SpriteRenderer), typeof(ParticleSystem), typeof(particleSpawner));
        ParticleSystem particles = castle.GetComponent<ParticleSystem>();
        castle.GetComponent<particleSpawner>().collisionParticle = particles;
        castle.GetComponent<particleSpawner>().waitParticle = 0.5f;
        Collision2D touch = new Collision2D(Root.Find("Rear Tire").GetComponent<Collider2D>(), castle.GetComponent<Collider2D>());
        // The two touches come 0.3 s apart, inside the 0.5 s waitParticle.
        castle.SendMessage("OnCollisionEnter2D", touch);
        GameBoot.Step(0.3f);
        castle.SendMessage("OnCollisionEnter2D", touch);
        GameBoot.Step(0.4f);
        Assert.True(particles.isPlaying);
        // Once stopped, the particles do not start again, so the repeat touch set off nothing
        // more.
        particles.Stop();
        GameBoot.Step(0.5f);
        Assert.False(particles.isPlaying);
    }

    [Fact]
    public void DetachedPartTakesNoFurtherHits()
    {
        Drive();
        Transform bumper = Car.instance.transform.Find("Bumper");
        // A hit at 70 detaches the bumper from the car.
        Hit(bumper, Ground, 70);
        Assert.Null(bumper.parent);
        RuntimeManager.Played.Clear();
        // A later hit on the loose bumper must play no crash sound.
        Hit(bumper, Ground, 20);
        Assert.DoesNotContain("event:/SFX/Crash", RuntimeManager.Played);
    }
}
