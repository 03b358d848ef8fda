/*
 * Checks progression from the menu: gift box sessions and the free reward box, the packet draw and
 * how each card raises progression, unlock thresholds, vehicle and episode selection, the
 * character editor, and random picks of parts and vehicles. Progress() sums every counter a single
 * box can raise, so comparing it before and after shows exactly how many boxes were applied.
 * Menu() boots a fresh game into the menu and Restart() reloads the same save. Values checked
 * after Restart therefore come from PlayerPrefs, not from memory.
 */
using System.Linq;
using Bellaria.Localization;
using UnityEngine;
using Xunit;
using P = PlayerProgression;

public class MenuProgressTests
{
    // One box gives one of these: a vehicle key or upgrade, an episode key or a character part.
    static int Progress() => P.Vehicles.Sum(v => v.Level + v.PacketCount) + P.Episodes.Sum(e => e.PacketCount) + P.CharacterParts.Count(c => c.Owned);
    static void Menu() { GameBoot.Start(); GameBoot.Step(2); }
    static void Restart() { GameBoot.Restart(); GameBoot.Step(1); }
    static string Text(string key, params object[] args) => BellariaLanguageManager.GetText(key, args);
    static UIManagerGame UI => UIManagerGame.instance;
    static PacketButton Box => UI.packetButton.GetComponent<PacketButton>();
    static GameEvents Events => GameEvents.instance;

    [Fact]
    public void GiftBoxSessionOpensFiveCardsSavesThemAndStartsTheTimer()
    {
        Menu();
        // The sack holds six gifts, but a session opens only five, which the clock text reports.
        P.PacketCount = 6;
        GameBoot.Step(0.1f);
        Assert.Equal(Text("Menu.GiftsOpen", 5), UI.clockText.text);
        int before = Progress();
        Events.OnPacketsButtonClick();
        // Six opens: the sixth finds the session used up, leaving five cards on screen and one
        // gift in the sack.
        for (int i = 0; i < 6; i++)
            Box.OpenPacket();
        Assert.Equal(5, Object.FindObjectsOfType<PacketContent>().Length);
        Assert.Equal(1, P.PacketCount);
        Events.OnPacketsCloseButtonClick();
        GameBoot.Step(0.1f);
        // Closing starts the wait. Just after, the countdown reads 9:5x, so just under ten minutes
        // remain.
        Assert.StartsWith(Text("Menu.GiftsNextIn") + "9:5", UI.clockText.text);
        Restart();
        // After the restart the five cards are part of the saved progression and counted as opened
        // packets.
        Assert.Equal(before + 5, Progress());
        Assert.Equal(5, P.Statsit.OpenedPackets);
    }

    [Fact]
    public void FreeRewardBoxOpensOneAndLeavesTheSackAndTimer()
    {
        Menu();
        int before = Progress();
        // The reward box opens one packet that does not come from the sack.
        Events.OnPacketsButtonRewardClick();
        Box.OpenPacket();
        Assert.Equal("0", Box.packetsCountText.text);
        Box.OpenPacket(); // nothing left to open
        Assert.Equal(before + 1, Progress());
        // The sack stays empty and the session time keeps its MinValue default, so no gift timer
        // was started.
        Assert.Equal(0, P.PacketCount);
        Assert.Equal(System.DateTime.MinValue, P.LastPacketSession);
    }

    [Fact]
    public void UnlockedVehicleAndEpisodeAreChosenKeptAndPlayableLockedAreNot()
    {
        Menu();
        // Ten keys make vehicle 1 available, as the threshold test further down pins.
        P.Vehicles[1].PacketCount = P.Episodes[1].PacketCount = 10;
        SwipeScrollSnapMenu vehicles = UI.vehiclesPanel.GetComponent<SwipeScrollSnapMenu>(), episodes = UI.episodesPanel.GetComponent<SwipeScrollSnapMenu>();
        foreach (SwipeScrollSnapMenu menu in new[] { vehicles, vehicles, episodes, episodes })
            menu.ScrollDown();
        // Both menus now rest on available choices, so play is enabled.
        Assert.True(UI.playButton.interactable);
        vehicles.ClickMe();
        VehicleInfoPanelScript info = Object.FindObjectOfType<VehicleInfoPanelScript>();
        Assert.False(info.UnlockPanel.gameObject.activeSelf);
        // An unlocked vehicle hides the unlock panel and gives all four stat bars some width.
        Assert.All(new[] { info.progressBarSpeed, info.progressBarResistance, info.progressBarToughness, info.progressBarTraction }, b => Assert.True(b.sizeDelta.x > 0));
        // One more step down lands on a locked vehicle: play is disabled and the unlock panel
        // shows.
        vehicles.ScrollDown();
        vehicles.ClickMe();
        Assert.False(UI.playButton.interactable);
        Assert.True(info.UnlockPanel.gameObject.activeSelf);
        // Scrolling back up returns to the unlocked vehicle, and after the restart that vehicle
        // and the episode are still the selection.
        vehicles.ScrollUp();
        Restart();
        Assert.Equal(Enums.Vehicle.Second, GameInfo.SelectedVehicle.GetID());
        Assert.Equal(Enums.Episode.CanyonOne, GameInfo.SelectedEpisode.Code);
        Assert.True(UI.playButton.interactable);
    }

    [Fact]
    public void CharacterEditorStepsOverOwnedPartsAndKeepsTheLook()
    {
        Menu();
        // This grants the hair parts whose index leaves remainder 2 when divided by 3, for example
        // 2, 5 and 8.
        P.CharacterParts.Where(p => p.CharacterPartType == Enums.CharacterPartType.Hair && p.Index % 3 == 2).ToList().ForEach(p => p.Owned = true);
        CharacterSettings c = CharacterSettings.instance;
        Events.OnPlayerButtonClick();
        Assert.True(c.camera.enabled);
        Assert.Equal(c.SettingsCameraSize, c.camera.orthographicSize);
        // Stepping skips parts that are not owned, so the previous hair lands on sprite 5.
        Events.OnCharacterPrevButtonClick("Hair");
        Events.OnCharacterNextButtonClick("Body");
        Assert.Same(c.HairSprites[5], c.hair.sprite);
        Assert.Same(c.BodySprites[0], c.body.sprite);
        // The randomizer switch and the chosen look must survive leaving the editor and a restart.
        Events.OnRandomizerSwitchClick();
        UI.SelectTab("Exit");
        Restart();
        Assert.Same(CharacterSettings.instance.HairSprites[5], CharacterSettings.instance.hair.sprite);
        Assert.True(CharacterSettings.IsRandomizerOn);
    }

    [Fact]
    public void EveryDrawnBoxGivesOneCardAndOnlyUpgradesOnceAllVehiclesAreUnlocked()
    {
        Menu();
        PacketManager packets = new PacketManager();
        // 300 draws. From draw 150 every vehicle is bought, and after that any car card must be an
        // upgrade, not a key.
        for (int i = 0; i < 300; i++)
        {
            if (i == 150)
                P.Vehicles.ForEach(v => v.Bought = true);
            Packet packet = packets.WeightedRandomizePacket(null);
            Assert.False(i >= 150 && packet is CarPacket && ((CarPacket)packet).PacketCode != Enums.CarPacketType.CarUpdate);
            int before = Progress();
            packets.UpdateProgression(packet);
            // Every card, whatever its kind, raises Progress by exactly one.
            Assert.Equal(before + 1, Progress());
        }
    }

    [Fact]
    public void CardsShowTheUpgradeAndTheLastKeyAndSetTheUnlockFlags()
    {
        Menu();
        PacketContent Card() => Object.Instantiate(UI.packetContentPrefab).GetComponent<PacketContent>();
        // An upgrade card for vehicle 1 at level 4 must show 6 and 6/99 and set the UnlockMonster
        // flag.
        P.Vehicles[1].Level = 4;
        PacketContent card = Card();
        card.setVehiclePacketContent(new CarPacket { VehicleCode = Enums.Vehicle.Second, PacketCode = Enums.CarPacketType.CarUpdate });
        Assert.Equal("6", card.levelCountText.text);
        Assert.Equal("6/99", card.progressBarText.text);
        Assert.True(P.Statsit.UnlockMonster);
        // With 19 keys held, this key card must be labelled Unlocked.
        P.Vehicles[2].PacketCount = 19;
        card = Card();
        card.setVehiclePacketContent(new CarPacket { VehicleCode = Enums.Vehicle.Third, PacketCode = Enums.CarPacketType.CarKey });
        Assert.Equal(Text("Common.Unlocked"), card.upgradeText.text);
        // Episode 5 at 19 keys gets its key card here, and the card sets UnlockAfrica.
        P.Episodes[5].PacketCount = 19;
        Card().setEpisodePacketContent(new EpisodePacket { EpisodeCode = Enums.Episode.AfricaOne });
        Assert.True(P.Statsit.UnlockAfrica);
    }

    [Fact]
    public void UnlocksComeAtThePacketCountsAndABoxSessionIsCappedAtWhatIsLeft()
    {
        Menu();
        // Vehicle 1 becomes available at 10 keys and episode 5 at 20; one key fewer leaves each
        // locked.
        P.Vehicles[1].PacketCount = 9;
        P.Episodes[5].PacketCount = 19;
        Assert.False(P.Vehicles[1].Available || P.Episodes[5].Available);
        P.Vehicles[1].PacketCount = 10;
        P.Episodes[5].PacketCount = 20;
        Assert.True(P.Vehicles[1].Available && P.Episodes[5].Available);

        // With every vehicle and episode bought and this character ownership, activating the
        // button must set the session to 3 packets.
        P.Vehicles.ForEach(v => v.Bought = true);
        P.Episodes.ForEach(e => e.Bought = true);
        P.CharacterParts.ForEach(c => c.Owned = c.Index != 1);
        P.CharacterParts[1].Owned = P.CharacterParts[7].Owned = true;
        UI.packetButton.SetActive(true);
        Assert.Equal(3, Box.packetsAvailable);
    }

    [Fact]
    public void RandomPicksGiveOnlyOwnedPartsAndTheVehicleId()
    {
        Menu();
        // Exactly one color, one sticker and one hubcap are owned, so each random pick must return
        // that index.
        P.ColorParts.ForEach(p => p.Owned = p.Index == 5);
        P.StickerParts.ForEach(p => p.Owned = p.Index == 6);
        P.HubcapParts.ForEach(p => p.Owned = p.Index == 7);
        P.Vehicles[5].Bought = true;
        P.CharacterParts[8].Owned = true;
        CharacterSettings.IsRandomizerOn = true;
        for (int i = 0; i < 40; i++)
        {
            Assert.Equal(new[] { 5, 6, 7 }, new[] { P.GetRandomColor(), P.GetRandomSticker(), P.GetRandomHubcap() });
            // The random vehicle pick also stores its id as the secondary vehicle index.
            Assert.Equal((int)P.GetRandomVehicle().GetID(), GameManager.instance.SecondaryVehicleIndex);
            // Switching the camera to the game state applies a random hair, which may only be
            // sprite 0 or 2 with the parts owned here.
            CharacterSettings.instance.changeCameraSettings(Enums.UIState.Game);
            Assert.Contains(System.Array.IndexOf(CharacterSettings.instance.HairSprites, CharacterSettings.instance.hair.sprite), new[] { 0, 2 });
        }
        // The last pick must be vehicle 0 or the bought vehicle 5.
        Assert.Contains(GameManager.instance.SecondaryVehicleIndex, new[] { 0, 5 });
    }
}
