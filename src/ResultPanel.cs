using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The result of a normal run. The distance counts up, then the episode's best score and level
/// are shown, with the new best score and level up notices when the run earned them. Progression
/// is already saved when ShowResults runs.
/// </summary>
public class ResultPanel : MonoBehaviour
{
    private static ResultPanel _instance;
    public static ResultPanel instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<ResultPanel>();
            }
            return _instance;
        }
    }

    public Text DistanceText;
    public Text FlipBonusText;
    public Text TotalText;
    public Text BestScoreText;
    public Text LevelText;
    public Text LevelProgressText;
    public RectTransform LevelProgressBar;
    public Text GiftsText;

    /// <summary>
    /// Seconds the count up takes, in real time (the death slow motion may still be on).
    /// </summary>
    public float CountTime = 1.5f;
    public float ProgressBarWidth = 58f;

    public void ShowResults()
    {
        StopAllCoroutines();
        StartCoroutine(CountResults());
    }

    /// <summary>
    /// Leaving the results stops the count and its notices.
    /// </summary>
    public void StopResultAnimation()
    {
        StopAllCoroutines();
    }

    IEnumerator CountResults()
    {
        // Only the distances count up; the rest is shown at once.
        Episode episode = GameInfo.SelectedEpisode;
        FlipBonusText.text = "+" + StatsCounter.flipCount * 10;
        BestScoreText.text = episode.BestScore.ToString();
        GiftsText.text = "+" + Car.instance.CollectedBoxesThisSession;

        int level = episode.Level;
        LevelText.text = level.ToString();
        // As on the episode buttons: a full bar and the max label from level 99.
        if (level >= 99)
        {
            LevelProgressBar.sizeDelta = new Vector2(ProgressBarWidth, LevelProgressBar.rect.height);
            LevelProgressText.text = Bellaria.Localization.BellariaLanguageManager.GetText("Common.Max");
        }
        else
        {
            LevelProgressBar.sizeDelta = new Vector2((float)episode.CurrentProgress / episode.LevelTarget * ProgressBarWidth, LevelProgressBar.rect.height);
            LevelProgressText.text = episode.CurrentProgress + "/" + episode.LevelTarget;
        }

        float time = 0f;
        while (time < CountTime)
        {
            ShowDistances(time / CountTime);
            time += Time.unscaledDeltaTime;
            yield return null;
        }
        ShowDistances(1f);

        // The run's distance is the best score when it reached it (a tie counts too).
        if ((int)CarInfo.metersTravelled > 0 && (int)CarInfo.metersTravelled >= episode.BestScore)
        {
            AnimationManager.instance.PlayNewBestScore();
        }
        // The run's bonus distance went into TotalScore; a level was gained when the progress into
        // the current level is smaller than what the run added.
        if (level > 1 && episode.CurrentProgress < (int)CarInfo.metersTravelledForEpisodeWithBonuses)
        {
            AnimationManager.instance.PlayLevelUP();
        }
    }

    void ShowDistances(float t)
    {
        DistanceText.text = Mathf.Round(CarInfo.metersTravelled * t).ToString();
        TotalText.text = Mathf.Round(CarInfo.metersTravelledForEpisodeWithBonuses * t).ToString();
    }
}
