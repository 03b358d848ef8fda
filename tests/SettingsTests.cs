/*
 * Drives the booted game through its Settings, Sounds and Stats tabs. It checks which choices come
 * back after a restart, which notifications are scheduled, and how Facebook and Google Play
 * sign-ins change the panels. Each test boots with GameBoot.Start, advances simulated time with
 * GameBoot.Step and reaches scene objects through Live. OpenSettings is the shared entry into the
 * menu. Global lists and flags such as NotificationManager.Instance.Scheduled, GooglePlayManager's
 * recorded scores and the sign-in switches are cleared or reset around their use, because every
 * test sees the same static state.
 */
using System.Linq;
using Bellaria.Facebook;
using Bellaria.GameServices;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests
{
    /// <summary>
    /// Returns the first live object of type T that Unity finds in the scene, so each panel a test
    /// queries is expected to exist once.
    /// </summary>
    static T Live<T>() where T : Object => Object.FindObjectOfType<T>();

    /// <summary>
    /// Steps three seconds before pressing the player button, so the game has finished starting.
    /// The tab name must be one SelectTab accepts, as used here: "Settings", "Sounds" or "Stats".
    /// </summary>
    static UIManagerGame OpenSettings(string tab)
    {
        GameBoot.Step(3);
        Live<GameEvents>().OnPlayerButtonClick(); // the player button opens the settings
        UIManagerGame.instance.SelectTab(tab);
        return UIManagerGame.instance;
    }

    /// <summary>
    /// A switch counts as on when the Image on its child named "Switch On" is enabled. If that
    /// child is missing, FindChild yields null and the call throws instead of returning false.
    /// </summary>
    static bool SwitchOn(RectTransform s) => s.FindChild("Switch On").GetComponent<Image>().enabled;

    [Fact]
    public void LanguageSoundNotificationsAndNicknameAreKeptBetweenStarts()
    {
        GameBoot.Start();
        try { KeptBetweenStarts(); }
        finally { Bellaria.Localization.BellariaLanguageManager.ChangeLanguage("en"); } // the stand-in's language outlives the test
    }

    /// <summary>
    /// Changes four settings in one run: language, notifications, nickname and sound effects. It
    /// then restarts and checks each one again: the language through the empty-sack text, sound
    /// through the SFX switch, notifications by nothing being scheduled, and the nickname in the
    /// input field.
    /// </summary>
    static void KeptBetweenStarts()
    {
        UIManagerGame ui = OpenSettings("Settings");
        ui.LanguagePanel.SetActive(true); // the language button
        LanguageSelector selector = Live<LanguageSelector>();
        // First throws if no active language button has the code "fi", so the language panel must
        // be shown before this lookup.
        selector.SetActiveLanguage(Object.FindObjectsOfType<LanguageButton>().First(b => b.LanguageCode == "fi"));
        selector.btnSaveClick();
        // After saving, the gift counter text is expected to be in the new language at once,
        // before any restart.
        Assert.Equal("Säkki on tyhjä", ui.totalPacks.text);
        Live<NotificationSwitch>().OnSwitchButtonClick();
        Assert.False(ui.NotificationSwitch.GetComponent<NotificationSwitch>().SwitchOn.enabled);
        Live<PlayerName>().NameInputField.text = "Tester";
        Live<PlayerName>().OnChangeNameButtonClick();
        ui.SelectTab("Sounds");
        Live<GameEvents>().OnSFXButtonClick();
        Assert.False(SwitchOn(ui.SFXSwitch));

        // Emptying the list just before the restart means the later Assert.Empty sees only what
        // the restarted game scheduled. With notifications switched off, that must be nothing.
        NotificationManager.Instance.Scheduled.Clear();
        GameBoot.Restart();
        ui = OpenSettings("Sounds");
        Assert.Equal("Säkki on tyhjä", ui.totalPacks.text);
        Assert.False(SwitchOn(ui.SFXSwitch));
        Assert.Empty(NotificationManager.Instance.Scheduled);
        ui.SelectTab("Settings");
        Assert.False(Live<NotificationSwitch>().SwitchOn.enabled);
        Assert.Equal("Tester", Live<PlayerName>().NameInputField.text);
    }

    [Fact]
    public void GooglePlayAndFacebookConnectAndDisconnect()
    {
        GameBoot.Start();
        // FromName builds the user the login returns. Only the first word of the name is expected
        // back as FirstName.
        FacebookStandIn.User = FacebookStandIn.FromName("Maija Tester");
        try
        {
            OpenSettings("Settings");
            FacebookConnect facebook = Live<FacebookConnect>();
            // The same button connects and disconnects. The first click logs in and shows the
            // enabled image, the second logs out and shows the disabled one, and the button stays
            // interactable in both states.
            facebook.btnFacebookConnectClick();
            Assert.True(FacebookUtil.Connected && facebook.ImageEnabled.gameObject.activeSelf && facebook.Button.interactable);
            Assert.Equal("Maija", FacebookUtil.Player.FirstName);
            facebook.btnFacebookConnectClick();
            Assert.True(!FacebookUtil.Connected && facebook.ImageDisabled.gameObject.activeSelf && facebook.Button.interactable);
        }
        finally { FacebookStandIn.User = null; }

        // ConnectToService works as a toggle here. The first call connects, and the call after the
        // restart, while already connected, disconnects.
        UIManagerGame.instance.SelectTab("Stats");
        BellariaGameService.Instance.ConnectToService(); // the panel's switch
        // The connection completes over simulated time, so a tenth of a second is stepped before
        // the switch and the achievements button are read.
        GameBoot.Step(0.1f);
        PlayGamePanel panel = Live<PlayGamePanel>();
        Assert.True(panel.switchOn.GetComponent<Image>().enabled && panel.achievementsButton.interactable);
        GameBoot.Restart(); // the service starts with the game and reconnects
        GameBoot.Step(0.1f);
        Assert.True(GooglePlayConnection.Instance.IsConnected);
        OpenSettings("Stats");
        BellariaGameService.Instance.ConnectToService();
        // One false check covers both the switch image and the connection, so either still being
        // on fails the test.
        Assert.False(Live<PlayGamePanel>().switchOn.GetComponent<Image>().enabled || GooglePlayConnection.Instance.IsConnected);
    }

    [Fact]
    public void StatsAndNotificationsAtStart()
    {
        // The list is emptied before Start, so only notifications scheduled during this start are
        // counted. The ids are sorted, so their scheduling order does not matter: 0 and 2 are
        // expected.
        NotificationManager.Instance.Scheduled.Clear();
        GameBoot.Start();
        GameBoot.Step(0.02f);
        Assert.Equal(new[] { 0, 2 }, NotificationManager.Instance.Scheduled.Select(n => n.Id).OrderBy(i => i));
        Assert.Contains(NotificationManager.Instance.Scheduled, n => n.Id == 0 && n.Message == "Your gifts are waiting. Come back and open them!");
        // The stats are set before the Stats tab is opened, and the panel is expected to show them
        // as plain numbers.
        PlayerProgression.Statsit.Flips = 12;
        PlayerProgression.Statsit.OpenedPackets = 7;
        OpenSettings("Stats");
        StatsPanel stats = Live<StatsPanel>();
        Assert.Equal("12", stats.FlipsText.text);
        Assert.Equal("7", stats.OpenedBoxesText.text);
    }

    [Fact]
    public void EventReminderIsPendingAfterQuitOnlyWithNotificationsOn()
    {
        GameBoot.Start();
        GameBoot.Step(1);
        // The list is emptied right before each quit, so only what the quit itself schedules is
        // checked. With notifications on that includes id 1; after the switch turns them off, the
        // quit schedules nothing.
        NotificationManager.Instance.Scheduled.Clear();
        Application.Quit();
        Assert.Contains(NotificationManager.Instance.Scheduled, n => n.Id == 1);
        GameBoot.Start();
        OpenSettings("Settings");
        Live<NotificationSwitch>().OnSwitchButtonClick();
        NotificationManager.Instance.Scheduled.Clear();
        Application.Quit();
        Assert.Empty(NotificationManager.Instance.Scheduled);
    }

    [Fact]
    public void DebugAidsShowErrorsFpsAndCheat()
    {
        GameBoot.Start();
        GameBoot.Step(1);
        Assert.Equal("FPS 50", GameObject.Find("FPS").GetComponent<GUIText>().text);
        // A warning followed by one frame must draw nothing. An error then draws a box whose text
        // starts with the error heading and the message, and pressing Close removes it within two
        // frames.
        Debug.LogWarning("not shown");
        GameBoot.Step(0.02f);
        Assert.Empty(GUI.Drawn);
        Debug.LogError("boom");
        GameBoot.Step(0.02f);
        Assert.Contains(GUI.Drawn, t => t.StartsWith("Error:\nboom"));
        GUI.Press = "Close";
        GameBoot.Step(0.04f);
        Assert.Empty(GUI.Drawn);

        // Pressing and releasing G in the same frame leaves the packet count at 5. The cheat
        // button's effect is checked only after a restart: 1000 packets and every vehicle
        // available.
        Input.SetKey(KeyCode.G, true);
        Input.SetKey(KeyCode.G, false);
        GameBoot.Step(0.02f);
        Assert.Equal(5, PlayerProgression.PacketCount);
        Live<GameEvents>().OnCheatButtonClick();
        GameBoot.Restart();
        Assert.Equal(1000, PlayerProgression.PacketCount);
        Assert.All(PlayerProgression.Vehicles, v => Assert.True(v.Available));
    }

    [Fact]
    public void FailedSignInsLeaveTheSwitchesOffAndTheButtonFree()
    {
        GameBoot.Start();
        FacebookStandIn.User = null; // the player cancels
        // Both sign-ins are made to fail. The flag is restored in finally, so later tests can
        // connect to Google Play again.
        GooglePlayConnection.SignInSucceeds = false;
        try
        {
            OpenSettings("Settings");
            Live<FacebookConnect>().btnFacebookConnectClick();
            Assert.True(Live<FacebookConnect>().Button.interactable && Live<FacebookConnect>().ImageDisabled.gameObject.activeSelf);
            UIManagerGame.instance.SelectTab("Stats");
            BellariaGameService.Instance.ConnectToService();
            GameBoot.Step(0.1f);
            // After the failed sign-in, neither the switch image nor the leaderboards button may
            // be on.
            Assert.False(Live<PlayGamePanel>().switchOn.GetComponent<Image>().enabled || Live<PlayGamePanel>().leaderboardsButton.interactable);
        }
        finally { GooglePlayConnection.SignInSucceeds = true; }
    }

    [Fact]
    public void AchievementsButtonAdvancesTheGiftBoxAchievementAfter100Boxes()
    {
        GameBoot.Start();
        GooglePlayManager.IncrementedAchievements.Clear();
        OpenSettings("Stats");
        BellariaGameService.Instance.ConnectToService();
        GameBoot.Step(0.1f);
        // With the service connected and 100 boxes opened, showing achievements marks only the
        // gift box achievement complete and increments exactly that one key. The metres
        // achievement stays incomplete.
        PlayerProgression.Statsit.OpenedPackets = 100;
        BellariaGameService.Instance.DisplayAchievements(); // the achievements button
        Assert.True(PlayerProgression.Statsit.OpenedPacketsAchCompleted && !PlayerProgression.Statsit.MetersTravelledAchCompleted);
        Assert.Equal(new[] { BellariaGameService.ACHIEVEMENT_OPEN_100_GIFT_BOXES }, GooglePlayManager.IncrementedAchievements.Select(a => a.Key));
        GooglePlayManager.IncrementedAchievements.Clear();
    }

    [Fact]
    public void LanguagePreviewIsUndoneWithoutSave()
    {
        GameBoot.Start();
        UIManagerGame ui = OpenSettings("Settings");
        ui.LanguagePanel.SetActive(true);
        // Selecting German only previews it: the chosen button turns non-interactable and the text
        // lookup changes. Hiding the panel without saving brings back the English text.
        LanguageButton german = Object.FindObjectsOfType<LanguageButton>().First(b => b.LanguageCode == "de");
        Live<LanguageSelector>().SetActiveLanguage(german);
        Assert.False(german.GetComponent<Button>().interactable);
        Assert.NotEqual("The sack is empty", Bellaria.Localization.BellariaLanguageManager.GetText("Menu.GiftsTheSackIsEmpty"));
        ui.LanguagePanel.SetActive(false);
        Assert.Equal("The sack is empty", Bellaria.Localization.BellariaLanguageManager.GetText("Menu.GiftsTheSackIsEmpty"));
    }

    [Fact]
    public void MusicAndValintaExcludeEachOther()
    {
        GameBoot.Start();
        UIManagerGame ui = OpenSettings("Sounds");
        // Valinta and music exclude each other. Turning Valinta on turns music off, turning music
        // back on turns Valinta off, and the switch images follow the SoundManager flags each
        // time.
        Live<GameEvents>().OnValintaButtonClick();
        Assert.True(!SoundManager.MusicEnabled && SoundManager.ValintaEnabled && SwitchOn(ui.ValintaSwitch) && !SwitchOn(ui.MusicSwitch));
        Live<GameEvents>().OnMusicButtonClick();
        Assert.True(SoundManager.MusicEnabled && !SoundManager.ValintaEnabled && !SwitchOn(ui.ValintaSwitch) && SwitchOn(ui.MusicSwitch));
    }

    [Fact]
    public void PlayerLevelSumsEpisodeLevelsAndPostsOnlyChanges()
    {
        GameBoot.Start();
        GameBoot.Step(0.1f);
        // Cleared after the first step, so scores posted during startup are not counted.
        GooglePlayManager.SubmittedScores.Clear();
        BellariaGameService.Instance.ConnectToService();
        GameBoot.Step(0.1f);
        // The player level is expected to be the sum of both episode levels and to be shown on the
        // level panel. Only two posts to the level leaderboard are expected: first episode 0's
        // level alone, then the sum.
        PlayerProgression.Episodes[0].TotalScore = 100000;
        PlayerProgression.Episodes[1].TotalScore = 100000;
        PlayerProgression.Episodes[1].PacketCount = 0; // no new level: not posted again
        int sum = PlayerProgression.Episodes[0].Level + PlayerProgression.Episodes[1].Level;
        Assert.True(PlayerProgression.Episodes[0].Level > 1);
        Assert.Equal(sum, UIManagerGame.playerLevel);
        Assert.Equal(sum.ToString(), Live<LevelPanel>().LevelText.text);
        Assert.Equal(new long[] { PlayerProgression.Episodes[0].Level, sum }, GooglePlayManager.SubmittedScores.Select(s => s.Value));
        Assert.All(GooglePlayManager.SubmittedScores, s => Assert.Equal(BellariaGameService.LEADERBOARD_LEVEL, s.Key));
        // Cleared again, so the shared list starts empty for the next test.
        GooglePlayManager.SubmittedScores.Clear();
    }
}
