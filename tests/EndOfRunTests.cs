/*
 * Plays whole runs through to the tap-to-continue step and checks what the end of a run leaves
 * behind: the result texts, the saved best and total scores, the death count, the distance and
 * upgrade achievements, and the highscore list from the server. Each test boots a fresh game with
 * GameBoot.Start, steps simulated seconds with GameBoot.Step, and pumps frames with WaitHttp
 * whenever a score post is in flight, because the hall of fame only fills from the server's reply.
 * The achievement lists on GooglePlayManager are static, so the tests that read them clear them
 * before and after; otherwise one test's entries would show up in another.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Bellaria.Backend;
using Bellaria.GameServices;
using BestHTTP;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EndOfRunTests
{
    // Runs frames until the highscore server has answered (the post, then the list it asks for).
    static void WaitHttp()
    {
        // One ten-second deadline covers both passes. The do-while steps at least one frame per
        // pass, so the second pass runs the engine again after the first reply, even when Pending
        // reads zero at that moment.
        DateTime end = DateTime.Now.AddSeconds(10);
        for (int i = 0; i < 2; i++)
        {
            do
            {
                Engine.Frame();
                Thread.Sleep(5);
            } while (HTTPRequest.Pending > 0 && DateTime.Now < end);
        }
    }

    // A returning player (tutorial played) drives a few seconds and crashes.
    static void DriveAndDie()
    {
        PlayerProgression.NewPlayerTutorialPlayed = true;
        GameEvents.instance.PlayButtonClick();
        GameBoot.Step(2);
        // The run gets 2 s to start and 6 s of gas to cover some distance. Then the
        // UpdateHealth(200) call and 3 more seconds let the run end before the caller taps to
        // continue.
        Input.SetKey(KeyCode.RightArrow, true);
        GameBoot.Step(6);
        CarHealth.instance.UpdateHealth(200);
        GameBoot.Step(3);
    }

    static void ClearGooglePlay()
    {
        GooglePlayManager.IncrementedAchievements.Clear();
        GooglePlayManager.UnlockedAchievements.Clear();
    }

    [Fact]
    public void TapToContinueShowsResultsSavesScoresAndPostsHighscore()
    {
        GameBoot.Start();
        GameBoot.Step(3);
        WaitHttp();
        // The server is cleared only after the boot's own requests are answered, so this test's
        // post is the only score it holds.
        HighscoreServer.Clear();
        ClearGooglePlay();
        BellariaGameService.Instance.ConnectToService();
        GameBoot.Step(1);
        DriveAndDie();
        // The cast truncates, so for example 57.8 m gives 57. The saved best score matches this
        // truncated value, while the results' distance text uses Mathf.Round.
        int meters = (int)CarInfo.metersTravelled;
        Assert.True(meters > 10);

        GameEvents.instance.OnTapToContinueButtonClick();
        GameBoot.Step(2);
        WaitHttp();

        Assert.Equal(Enums.UIState.Menu, GameManager.currentUIState);
        ResultPanel results = ResultPanel.instance;
        Assert.Equal(Mathf.Round(CarInfo.metersTravelled).ToString(), results.DistanceText.text);
        Assert.Equal(meters.ToString(), results.BestScoreText.text);
        // A fresh player has no earlier best, so this first run sets one and raises the animator's
        // flag.
        Assert.True(AnimationManager.instance.animAttention.GetBool("New Best Score"));
        // On the player's first run the increment is the whole truncated distance of that run.
        Assert.Contains(new KeyValuePair<string, int>(BellariaGameService.ACHIEVEMENT_DRIVE_10000_METERS, meters), GooglePlayManager.IncrementedAchievements);
        Text own = UnityEngine.Object.FindObjectOfType<HallOfFamePanel>().ScoreRows[0];
        // A row is rank, nickname, two spaces, then score. The player's post is the only score on
        // the cleared server, so it is row 0.
        Assert.Equal("1. " + GameInfo.Nickname + "  " + meters, own.text);

        int total = (int)CarInfo.metersTravelledForEpisodeWithBonuses;
        Assert.True(total >= meters);
        // Restart quits, which saves PlayerPrefs, and boots on the same data folder. The three
        // asserts below therefore read values loaded back from the save, not values left in
        // memory.
        GameBoot.Restart();
        Assert.Equal(meters, PlayerProgression.Episodes[0].BestScore);
        Assert.Equal(total, PlayerProgression.Episodes[0].TotalScore);
        Assert.Equal(1, PlayerProgression.Statsit.Deaths);
        ClearGooglePlay();
    }

    [Fact]
    public void EpisodeButtonListsTheEpisodesHighscoresBestFirst()
    {
        GameBoot.Start();
        GameBoot.Step(3);
        WaitHttp();
        HighscoreServer.Clear();
        ServerAPI.ScoreAPI.PostScore(null, new HighScoreDTO { Score = 500, EpisodeId = 0, Level = 3, PlayerId = "other", PlayerName = "Rival" });
        // Only episode 0 scores may be listed. The rival's 900 is for episode 1 and must be left
        // out even though it is the highest; Level plays no part in the listing.
        ServerAPI.ScoreAPI.PostScore(null, new HighScoreDTO { Score = 900, EpisodeId = 1, Level = 3, PlayerId = "other", PlayerName = "Rival" });
        // This PlayerId equals the local UserId, which is what colours this row green below.
        ServerAPI.ScoreAPI.PostScore(null, new HighScoreDTO { Score = 40, EpisodeId = 0, Level = 1, PlayerId = PlayerProgression.UserId, PlayerName = "Me" });
        WaitHttp();

        EpisodeButton button = UnityEngine.Object.FindObjectsOfType<EpisodeButton>().First(b => b.EpisodeCode == 0);
        button.OnClick();
        WaitHttp();

        Text[] rows = UnityEngine.Object.FindObjectOfType<HallOfFamePanel>().ScoreRows;
        Assert.Equal("1. Rival  500", rows[0].text);
        Assert.Equal("2. Me  40", rows[1].text);
        Assert.Equal(Color.green, rows[1].color);
        // Rows past the end of the returned list are set to empty text.
        Assert.Equal(string.Empty, rows[2].text);
    }

    [Fact]
    public void ServerErrorBodyReachesTheCallerAsResultError()
    {
        GameBoot.Start();
        GameBoot.Step(1);
        // This stays null until the callback runs during WaitHttp.
        Result<List<HighScoreDTO>> result = null;
        // No PlayerId is set, so the server answers 400. Its body must reach the callback as
        // Error.Message on a failed Result.
        ServerAPI.ScoreAPI.PostScore(r => result = r, new HighScoreDTO { Score = 1, EpisodeId = 0 });
        WaitHttp();

        Assert.NotNull(result);
        Assert.False(result.Success);
        Assert.Equal(400, (int)result.Error.Status);
        Assert.Equal("Score has no PI", result.Error.Message);
    }

    [Fact]
    public void BestScoreKeepsTheLongerRunAndTotalAddsTheBonusDistance()
    {
        GameBoot.Start();
        GameBoot.Step(3);
        PlayerProgression.Init(null); // a fresh start after the load: the total still adds once
        Episode episode = GameInfo.SelectedEpisode;
        episode.BestScore = 100;
        CarInfo.metersTravelled = 50.7f;
        BoosterHandler.levelTripMultiplier = 1.5f;
        StatsCounter.flipCount = 2;
        // The total adds metersTravelled times levelTripMultiplier, rounded, plus 10 per flip:
        // 50.7 × 1.5 = 76.05 gives 76, and 2 flips give 20. The best score compares the truncated
        // 50 with 100 and keeps 100.
        GameEvents.instance.OnTapToContinueButtonClick();
        Assert.Equal(100, episode.BestScore);
        Assert.Equal(76 + 20, episode.TotalScore);

        CarInfo.metersTravelled = 123.9f;
        StatsCounter.flipCount = 0;
        // This time 123.9 beats 100 and is saved truncated as 123, not rounded to 124. The total
        // gains 123.9 × 1.5 = 185.85, rounded to 186, with no flips, giving 96 + 186 = 282.
        GameEvents.instance.OnTapToContinueButtonClick();
        Assert.Equal(123, episode.BestScore);
        Assert.Equal(96 + 186, episode.TotalScore);

        GameInfo.EventGoingOn = true;
        CarInfo.metersTravelled = 500f;
        // During an event run neither score changes, even for a longer 500 m run.
        GameEvents.instance.OnTapToContinueButtonClick();
        Assert.Equal(123, episode.BestScore);
        Assert.Equal(282, episode.TotalScore);
        // This waits out the score posts that the taps above sent, before the next test boots.
        WaitHttp();
    }

    [Fact]
    public void DistanceAchievementStepsReachTheTotalOnTheRunThatCrossesIt()
    {
        GameBoot.Start();
        ClearGooglePlay();
        GameBoot.Step(3);
        BellariaGameService.Instance.ConnectToService();
        GameBoot.Step(1);
        // 9980 + 31 = 10011 passes the 10000 mark. The increment is the run's full 31, not the 20
        // still left to the mark.
        PlayerProgression.Statsit.MetersTravelled = 9980f;
        CarInfo.metersTravelled = 31f;
        GameEvents.instance.OnTapToContinueButtonClick();
        Assert.Equal(new[] { 31 }, GooglePlayManager.IncrementedAchievements.Where(a => a.Key == BellariaGameService.ACHIEVEMENT_DRIVE_10000_METERS).Select(a => a.Value));

        // The same 31 m are counted again, but the achievement is now flagged complete and no
        // second increment is sent.
        GameEvents.instance.OnTapToContinueButtonClick();
        Assert.True(PlayerProgression.Statsit.MetersTravelledAchCompleted);
        Assert.Single(GooglePlayManager.IncrementedAchievements, a => a.Key == BellariaGameService.ACHIEVEMENT_DRIVE_10000_METERS);
        WaitHttp();
        ClearGooglePlay();
    }

    [Fact]
    public void TriforceUpgradeCardGivesTheTriforceAchievementAtTheRunsEnd()
    {
        GameBoot.Start();
        ClearGooglePlay();
        GameBoot.Step(3);
        BellariaGameService.Instance.ConnectToService();
        GameBoot.Step(1);
        PlayerProgression.Vehicles[5].Bought = true;
        UnityEngine.Object.Instantiate(UIManagerGame.instance.packetContentPrefab).GetComponent<PacketContent>()
            .setVehiclePacketContent(new CarPacket { VehicleCode = Enums.Vehicle.Sixth, PacketCode = Enums.CarPacketType.CarUpdate });
        // The Triforce unlock is checked only after the tap, and it must be the sole entry in the
        // unlocked list.
        GameEvents.instance.OnTapToContinueButtonClick();
        Assert.Equal(new[] { BellariaGameService.ACHIEVEMENT_UNLOCK_TRIFORCE }, GooglePlayManager.UnlockedAchievements);
        WaitHttp();
        ClearGooglePlay();
    }
}
