/*
 * Checks, on a CanyonOne, how an episode's level and progress follow its total score. The assembly
 * attribute turns off test parallelization in this test assembly, so tests that share the game's
 * static state never run at once.
 */
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EpisodeRulesTests
{
    [Fact]
    public void LevelGrowsOnlyPastEachTarget()
    {
        var episode = new CanyonOne();
        int first = (int)episode.FirstLevelTargetDistance;

        episode.TotalScore = first;
        Assert.Equal(1, episode.Level);
        Assert.Equal(first, episode.CurrentProgress);

        episode.TotalScore = first + 1;
        Assert.Equal(2, episode.Level);
        Assert.Equal(1, episode.CurrentProgress);
        Assert.True(episode.LevelTarget > first);

        episode.TotalScore = int.MaxValue;
        Assert.Equal(99, episode.Level);
    }
}
