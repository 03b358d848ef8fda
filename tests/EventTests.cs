/*
 * Covers the timed special event from the menu: the Ready/Steady/Go countdown, overtaking NPC
 * carts against a target of ten, the customization packets paid by reward tier, and the cool-down
 * of event slots and their clock. Most tests start through StartEvent, which clicks menu buttons
 * by name with Program.Click and sets the slot machine's mutator between opening the event screen
 * and pressing its play button. Other tests set GameInfo and PlayerProgression statics directly
 * and read the outcome from the UI. One test also checks the AI rival of a normal, non-event run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bellaria.Localization;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class EventTests
{
    // A saved game whose tutorial was played, in the menu, then the event's play button with the given mutator.
    static void StartEvent(BobEventManager.MutatorType mutator)
    {
        GameBoot.Start();
        PlayerProgression.NewPlayerTutorialPlayed = true;
        GameBoot.Step(3);
        // Program.Click takes the handler as a "Class.Method" string plus an optional argument
        // string, as used with "200" further down.
        Program.Click("GameEvents.OnSpecialEventClick", null);
        SlotMachine.instance.SelectedMutator = (int)mutator;
        Program.Click("GameEvents.EventPlayButtonClick", null);
        GameBoot.Step(1.5f);
    }

    [Fact]
    public void CowEventRunsFromCountdownToResultAndCustomizationReward()
    {
        StartEvent(BobEventManager.MutatorType.CowMode);
        var errors = new List<string>();
        // The handler is subscribed after the start, so only exceptions from the countdown onward
        // are gathered. The list must be empty at the end.
        Application.logMessageReceived += (text, stack, type) => { if (type == LogType.Exception) errors.Add(text); };
        var shown = new List<string>();
        // Ten samples 0.5 s apart cover 5 s. Blank and repeated timer texts are skipped, so shown
        // holds each countdown word once, in the order it appeared.
        for (int i = 0; i < 10; i++, GameBoot.Step(0.5f))
            if (UIManagerGame.instance.EventStartTimer.text != "" && !shown.Contains(UIManagerGame.instance.EventStartTimer.text))
                shown.Add(UIManagerGame.instance.EventStartTimer.text);
        Assert.Equal(new[] { "Event.Ready", "Event.Steady", "Event.Go" }.Select(k => BellariaLanguageManager.GetText(k)), shown);

        Input.SetKey(KeyCode.RightArrow, true);
        GameBoot.Step(20);
        int overtaken = GameInfo.OvertakenAmount;
        Assert.True(overtaken > 1, "overtakes " + overtaken);
        // During an event the meter shows overtakes over the target of 10, for example "3/10".
        Assert.Equal(overtaken + "/10", MeterTrip.instance.MeterText.text);
        CowScript[] obstacles = Object.FindObjectsOfType<CowScript>();
        Assert.NotEmpty(obstacles);
        // In cow mode a CowScript is enabled exactly when its sprite is the small cow; every other
        // one is disabled.
        Assert.All(obstacles, c => Assert.Equal(c.GetComponentInChildren<SpriteRenderer>().sprite.name == "object-random-small-cow", c.enabled));
        // Flying obstacles are switched off for this event.
        Assert.False(Object.FindObjectOfType<FlyingObstaclesDispenser>().enabled);

        // This health update ends the run, and 0.1 s later the result panel takes the tap.
        Program.Click("CarHealth.UpdateHealth", "200");
        GameBoot.Step(0.1f);
        Program.Click("GameEvents.OnTapToContinueButtonClick", null);
        overtaken = GameInfo.OvertakenAmount;
        // The tier comes from the final count: 10 or more gives 3, 5 to 9 gives 2, anything lower
        // gives 1. For example, 7 overtakes give +2; the run above has already asserted more than
        // one overtake.
        int reward = overtaken >= 10 ? 3 : overtaken >= 5 ? 2 : 1;
        Assert.Equal(overtaken + "/10", EventResultPanel.instance.OvertakenText.text);
        Assert.Equal("+" + reward, EventResultPanel.instance.RewardText.text);
        int left = BellariaUtils.HowManyCustomizationItemsThereAreLeftToUnlock();
        Program.Click("GameEvents.OnCustomizationPacketsButtonClick", null);
        Assert.Equal(reward.ToString(), UIManagerGame.instance.packetButton.GetComponent<PacketButton>().packetsCountText.text);
        // The loop opens reward + 1 times. The last open finds nothing left, so exactly reward
        // parts get unlocked, measured against the count taken before.
        for (int i = 0; i <= reward; i++)
            Program.Click("PacketButton.OpenPacket", null);
        Assert.Equal(left - reward, BellariaUtils.HowManyCustomizationItemsThereAreLeftToUnlock());
        Assert.Empty(errors);
        Program.Click("GameEvents.OnPacketsCloseButtonClick", null);
        // Closing the packet screen is what ends the event and clears the mutator.
        Assert.False(GameInfo.EventGoingOn);
        Assert.Equal(BobEventManager.MutatorType.Empty, BobEventManager.instance.CurrentMutator);
    }

    [Fact]
    public void CustomizationRewardIsCappedAtThePartsLeftAndNoneLeftGivesNoPacket()
    {
        GameBoot.Start();
        GameBoot.Step(2);
        PlayerProgression.ColorParts.ForEach(p => p.Owned = true);
        PlayerProgression.StickerParts.ForEach(p => p.Owned = true);
        // Every hubcap but index 5 is owned, leaving exactly one customization part to give.
        PlayerProgression.HubcapParts.ForEach(p => p.Owned = p.Index != 5);
        GameInfo.TargetOvertakeAmount = GameInfo.OvertakenAmount = 10; // a reward of 3
        GameObject button = UIManagerGame.instance.packetButton;
        button.SetActive(true); // shown and closed once before
        button.SetActive(false);
        PacketButton box = button.GetComponent<PacketButton>();
        // A tier-3 reward of 3 must be capped to the single part left. The count is read once the
        // button is active again.
        box.CustomizationRewardOpen();
        button.SetActive(true);
        Assert.Equal(1, box.packetsAvailable);
        PlayerProgression.HubcapParts[5].Owned = true;
        // With every part owned the draw returns null, so no packet is handed out.
        Assert.Null(new CustomizationPacketManager().WeightedRandomizePacket(null));
    }

    [Fact]
    public void EventSlotOpensOnceItsTimeHasPassed()
    {
        GameBoot.Start();
        PlayerProgression.NewPlayerTutorialPlayed = true;
        GameBoot.Step(1);
        // The next session is 5 hours in the past and two slots are set. After 2 s of menu one
        // slot is used, the button is open, and the next time is more than 3.9 hours ahead.
        PlayerProgression.NextEventSession = DateTime.Now.AddHours(-5);
        GameInfo.EventAmount = 2;
        GameBoot.Step(2);
        Assert.Equal(1, GameInfo.EventAmount);
        Assert.True(UIManagerGame.instance.SpecialEventButton.interactable);
        Assert.True(GameManager.NextEventAvailable > DateTime.Now.AddHours(3.9));

        // The setter does not keep written values as given: 5 reads back as 3, and -1 reads back
        // as 2.
        GameInfo.EventAmount = 5;
        Assert.Equal(3, GameInfo.EventAmount);
        GameInfo.EventAmount = -1;
        Assert.Equal(2, GameInfo.EventAmount);
        // With no slot left, after a second the button is disabled and the clock reads just under
        // four hours.
        GameInfo.EventAmount = 0;
        GameBoot.Step(1);
        Assert.False(UIManagerGame.instance.SpecialEventButton.interactable);
        Assert.Matches(@"^3:59:\d\d$", UIManagerGame.instance.EventClockText.text);
    }

    [Fact]
    public void OvertakesCountNetPassesHornRepeatsAndCarsLeftBehindComeAhead()
    {
        StartEvent(BobEventManager.MutatorType.MichaelBayMode);
        Transform car = Car.instance.transform;
        // This picks the NPC cart with the smallest x, the one furthest back.
        Transform npc = Object.FindObjectsOfType<ReusableNPCCart>().OrderBy(c => c.transform.position.x).First().transform;
        int horns = 0;
        ReusableNPCCart.OnHorny += () => horns++;
        // Putting the cart behind the car counts as a pass: one overtake and one horn.
        npc.position = new Vector3(car.position.x - 20f, npc.position.y);
        GameBoot.Step(0.6f);
        Assert.Equal(1, GameInfo.OvertakenAmount);
        Assert.Equal(1, horns);
        // Moving it ahead again takes that overtake back, so the count is net.
        npc.position = new Vector3(car.position.x + 20f, npc.position.y);
        GameBoot.Step(0.6f);
        Assert.Equal(0, GameInfo.OvertakenAmount);
        Assert.Equal("0/10", MeterTrip.instance.MeterText.text);
        // Kept behind the standing car for 5 s, as it drives on.
        for (int i = 0; i < 10; i++, GameBoot.Step(0.5f))
            npc.Find("Base").position = new Vector3(car.position.x - 20f, npc.position.y);
        // Passing the same cart a second time counts again and sounds the horn again.
        Assert.Equal("1/10", MeterTrip.instance.MeterText.text);
        Assert.Equal(2, horns);

        // A cart left 300 behind is brought back 200 to 250 ahead of the car, high above it at y
        // over 600.
        npc.position = new Vector3(car.position.x - 300f, npc.position.y);
        GameBoot.Step(0.6f);
        Assert.InRange(npc.Find("Base").position.x - car.position.x, 200f, 250f);
        Assert.True(npc.Find("Base").position.y > 600f);
    }

    [Fact]
    public void OvertakeCountThatReachedTheTargetStaysThere()
    {
        StartEvent(BobEventManager.MutatorType.MichaelBayMode);
        Transform car = Car.instance.transform;
        Transform npc = Object.FindObjectsOfType<ReusableNPCCart>().OrderBy(c => c.transform.position.x).First().transform;
        GameInfo.OvertakenAmount = 9; // nine cars passed
        npc.position = new Vector3(car.position.x - 20f, npc.position.y);
        // From 9, this pass makes 10.
        GameBoot.Step(0.6f);
        npc.position = new Vector3(car.position.x + 20f, npc.position.y);
        GameBoot.Step(0.6f);
        Assert.Equal("10/10", MeterTrip.instance.MeterText.text);
        // The cart going back ahead does not lower a count that has reached 10, so the reward
        // stays at tier 3.
        Assert.Equal(3, GameInfo.EventRewardAmount);
    }

    [Fact]
    public void AnEventRunUsesItsSlotAndTheClockCountsToTheNext()
    {
        StartEvent(BobEventManager.MutatorType.CowMode);
        // Leaving the event run through pause and home still uses up the event slot.
        GameEvents.instance.OnPauseButtonClick();
        GameEvents.instance.OnHomeButtonClick();
        GameBoot.Step(1);
        Assert.False(UIManagerGame.instance.SpecialEventButton.interactable);
        Assert.Matches(@"^3:59:\d\d$", UIManagerGame.instance.EventClockText.text);
    }

    [Theory]
    [InlineData(0, 0)]
    [InlineData(1, 1)]
    [InlineData(4, 1)]
    [InlineData(5, 2)]
    [InlineData(9, 2)]
    [InlineData(12, 3)]
    public void RewardTierFollowsOvertakesAgainstTarget(int overtaken, int reward)
    {
        // Tiers against a target of 10: 0 gives nothing, 1 to 4 give 1, 5 to 9 give 2, 10 and over
        // give 3.
        GameInfo.TargetOvertakeAmount = 10;
        GameInfo.OvertakenAmount = overtaken;
        Assert.Equal(reward, GameInfo.EventRewardAmount);
    }

    [Fact]
    public void CopterEventFliesFromTheStartAndTerrainDoesNotEndIt()
    {
        StartEvent(BobEventManager.MutatorType.CopterMode);
        // The copter is not flying at the very first moment; one second in, it is.
        Assert.False(BoosterHandler.flyingShortTerm);
        GameBoot.Step(1);
        Assert.True(BoosterHandler.flyingShortTerm);
        GameObject rock = new GameObject("Rock");
        rock.tag = "terrainObject";
        // A terrain-tagged trigger reaching the propeller leaves the copter flying.
        Propeller.instance.OnTriggerEnter2D(rock.AddComponent<BoxCollider2D>());
        Assert.True(BoosterHandler.flyingShortTerm);
    }

    [Fact]
    public void AiRivalDrivesItsRearWheelAndThrowsWhileAhead()
    {
        GameBoot.Start();
        PlayerProgression.NewPlayerTutorialPlayed = true;
        GameBoot.Step(3);
        // This is a normal run started with the play button, not an event.
        Program.Click("GameEvents.PlayButtonClick", null);
        GameBoot.Step(2);
        AiCar ai = AiCar.instance;
        // The rival's second WheelJoint2D must drive at motor speed 100.
        Assert.Equal(100f, ai.GetComponents<WheelJoint2D>()[1].motor.motorSpeed);
        // Kept 50 ahead of the standing car, as it drives on.
        for (int i = 0; i < 16; i++, GameBoot.Step(0.5f))
            ai.transform.position = new Vector3(Car.instance.transform.position.x + 50f, ai.transform.position.y);
        // After 8 s kept ahead of the car, at least one flying obstacle must be marked as spawned
        // by the AI.
        Assert.Contains(Object.FindObjectsOfType<FlyingObstacle>(), o => o.SpawnedByAI);
    }
}
