/*
 * Checks the game's shop and reward flows: customisation picks, shown prices, paid and unpaid
 * purchases, rewarded ads, and doubling the boxes at the end of a run. The constructor and Dispose
 * reset the static switches StoreStandIn.PayForTests and Supersonic.AdsAvailable, and the
 * constructor also empties the recorded purchases and shown videos. Each test therefore starts
 * with purchases unpaid and ads available. Tests boot with GameBoot.Start, step one simulated
 * second so the menus exist, and read results from scene objects and PlayerProgression.
 */
using System;
using System.Linq;
using Bellaria.IAP;
using Bellaria.Localization;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class StoreTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this setup runs before every test.
    /// </summary>
    public StoreTests()
    {
        StoreStandIn.PayForTests = false;
        StoreStandIn.Purchases.Clear();
        Supersonic.AdsAvailable = true;
        Supersonic.ShownRewardedVideos.Clear();
    }

    /// <summary>
    /// Only the flags are reset here. The recorded lists are emptied by the next constructor.
    /// </summary>
    public void Dispose()
    {
        StoreStandIn.PayForTests = false;
        Supersonic.AdsAvailable = true;
    }

    static T Live<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

    [Fact]
    public void CustomisingTakesOnlyOwnedPartsPerVehicle()
    {
        GameBoot.Start();
        GameBoot.Step(1);
        VehicleCustomization.instance.OnColorsButtonClick();
        GameBoot.Step(0.1f);
        SwipeScrollSnapMenu colors = VehicleCustomization.instance.ColorsPanel.GetComponentInChildren<SwipeScrollSnapMenu>();

        // Each ScrollDown moves to the next colour and recolours the sprite on the car body's
        // first child. Four more scrolls stop at index 3 because the next colour is not owned, and
        // the close button is then disabled.
        colors.ScrollDown();
        Assert.Equal(1, GameManager.SelectedColorIndex);
        Assert.Equal((Color)CustomizationManager.instance.MyColors[1], Car.instance.transform.FindChild("Body").GetChild(0).GetComponent<SpriteRenderer>().color);
        for (int i = 0; i < 4; i++)
            colors.ScrollDown();
        Assert.Equal(3, GameManager.SelectedColorIndex); // colour 4 is not owned
        Assert.False(colors.ButtonClose.interactable);

        // The chosen colour is kept per vehicle. Switching to vehicle 1 gives its own index 0, and
        // switching back restores 3.
        GameManager.instance.SecondaryVehicleIndex = 1;
        Assert.Equal(0, GameManager.SelectedColorIndex);
        GameManager.instance.SecondaryVehicleIndex = 0;
        Assert.Equal(3, GameManager.SelectedColorIndex);
    }

    [Fact]
    public void StoreShowsPricesAndAnUnpaidPurchaseFails()
    {
        GameBoot.Start();
        GameBoot.Step(1);
        Assert.Equal("$6.99", Live<VehicleInfoPanelScript>().BuyVehicleText.text);
        UIManagerGame.instance.SelectTab("Store");
        IAPStoreFormatter store = Live<IAPStoreFormatter>();
        Assert.Equal("$0.99", store.IAPPrices[0].text);
        Assert.Equal("$1.99", store.SliderPrice.text);

        // With PayForTests off, the purchase is recorded but not paid. The mask shows the failed
        // text and a continue button, and no packets are granted.
        Live<Purchaser>().BuyChest(1);

        InAppMask mask = UIManagerGame.instance.IAMask.GetComponent<InAppMask>();
        Assert.True(mask.gameObject.activeSelf);
        Assert.Equal(BellariaLanguageManager.GetText("Purchase.Failed"), mask.DescText.text);
        Assert.True(mask.ContinueButton.gameObject.activeSelf);
        Assert.Equal(0, PlayerProgression.PacketCount);
        Assert.Equal(new[] { "consumable_chest_1" }, StoreStandIn.Purchases);
    }

    [Fact]
    public void LurePriceFollowsTheTierBeforeTheStoreIsOpened()
    {
        GameBoot.Start();
        GameBoot.Step(1);
        // The lure price text follows the tier set through Purchaser, even though the Store tab
        // was never opened.
        Live<Purchaser>().ChangeLureTier(2);
        Assert.Equal("$2.99", Live<EkkuPanel>().PriceText.text);
    }

    [Fact]
    public void PaidPurchasesAreClaimedAndKept()
    {
        GameBoot.Start();
        GameBoot.Step(1);
        StoreStandIn.PayForTests = true;
        // metersTravelled is set before the purchases, yet deaths and metres in Statsit are still
        // expected to read zero afterwards.
        CarInfo.metersTravelled = 100;
        Purchaser purchaser = Live<Purchaser>();

        purchaser.BuyCar(2);
        purchaser.BuyEpisode(2);
        purchaser.BuyDashboard();
        purchaser.BuyCharacterParts();
        purchaser.BuyChest(1);

        Assert.False(UIManagerGame.instance.IAMask.activeSelf);
        Assert.Equal(0, PlayerProgression.Statsit.Deaths);
        Assert.Equal(0, PlayerProgression.Statsit.MetersTravelled);
        Assert.True(GameManager.IsDashboardBought);
        Assert.True(PlayerProgression.CharacterParts.All(x => x.Owned));
        Assert.Equal(5, PlayerProgression.PacketCount);
        // Vehicle and episode unlocks are checked only after a restart, so they must be saved and
        // not just held in memory.
        GameBoot.Restart();
        GameBoot.Step(0.1f);
        Assert.True(PlayerProgression.Vehicles[2].Available);
        Assert.True(PlayerProgression.Episodes[2].Available);
    }

    [Fact]
    public void RewardedAdsGiveBoxesAndResetTheTimer()
    {
        GameBoot.Start();
        GameBoot.Step(1);
        Assert.True(UIManagerGame.instance.BoxRewardButton.gameObject.activeSelf);
        // The reward button plays a rewarded video and gives 3 packets, shown both in
        // PlayerProgression and on the packet button.
        GameEvents.instance.OnBoxRewardButtonClick();
        Assert.Equal(3, PlayerProgression.PacketCount);
        Assert.Equal(3, UIManagerGame.instance.packetButton.GetComponent<PacketButton>().packetsAvailable);
        GameBoot.Step(0.1f);

        PlayerProgression.LastPacketSession = DateTime.Now; // a box session has just ended
        UIManagerGame.instance.UpdateMenuTexts();
        Assert.True(UIManagerGame.instance.resetTimerButton.activeSelf);
        // Resetting the timer plays a second video and moves the next packet date into the past,
        // so two videos are recorded in total.
        GameEvents.instance.ResetTimer();
        Assert.True(DateTime.Now > GameManager.PacketAvailableDate);
        Assert.Equal(2, Supersonic.ShownRewardedVideos.Count);
    }

    [Fact]
    public void NoAdNoReward()
    {
        // Set before Start, so the reward button is hidden from the first menu and resetting the
        // timer leaves the packet date in the future.
        Supersonic.AdsAvailable = false;
        GameBoot.Start();
        GameBoot.Step(1);
        Assert.False(UIManagerGame.instance.BoxRewardButton.gameObject.activeSelf);
        PlayerProgression.LastPacketSession = DateTime.Now;
        UIManagerGame.instance.UpdateMenuTexts();
        Assert.False(UIManagerGame.instance.resetTimerButton.activeSelf);
        GameEvents.instance.ResetTimer();
        Assert.True(DateTime.Now < GameManager.PacketAvailableDate);
    }

    [Fact]
    public void AnAdDoublesTheRunsBoxesOnce()
    {
        GameBoot.Start();
        GameBoot.Step(1);
        // The tutorial flag is saved and the game restarted before the play button is pressed.
        PlayerProgression.NewPlayerTutorialPlayed = true;
        BellariaUtils.SaveBOBPlayerData();
        GameBoot.Restart();
        GameBoot.Step(1);
        GameEvents.instance.PlayButtonClick();
        GameBoot.Step(3);
        // After one prize box is collected and UpdateHealth(200) is called, three seconds pass
        // before tap-to-continue opens the game over panel with the double button.
        Live<Prizebox>().Collect();
        CarHealth.instance.UpdateHealth(200);
        GameBoot.Step(3);
        GameEvents.instance.OnTapToContinueButtonClick();
        Assert.True(GameOverPanelScript.instance.DoubleBoxesButton.activeSelf);

        // The doubling is called twice, yet 2 packets and the label "+2" are expected, so the
        // second call adds nothing. The button is hidden afterwards.
        GameEvents.instance.DoupleTheBoxes();
        GameEvents.instance.DoupleTheBoxes();

        Assert.Equal(2, PlayerProgression.PacketCount);
        Assert.False(GameOverPanelScript.instance.DoubleBoxesButton.activeSelf);
        Assert.Equal("+2", Live<ItemDoubleBoxes>().CountText.text);
    }
}
