/*
 * Shows one episode's lock state and progress on a SelectButton, matched by EpisodeCode against
 * PlayerProgression.Episodes in Awake. While enabled it listens for that episode's stats updates
 * and redraws through Refresh. Unlocked episodes show level and progress toward the level target,
 * capping at level 99; locked ones show packet count against PacketsNeeded.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class EpisodeButton : SelectButton
{
    public Enums.Episode EpisodeCode;
    private Episode episodeData;

    public override bool IsLocked
    {
        get
        {
            if (episodeData != null)
            {
                return !episodeData.Available;
            }
            else
            {
                return true;
            }
        }
    }
    public int Level
    {
        get
        {
            if (episodeData != null)
            {
                return episodeData.Level;
            }
            else
            {
                return 0;
            }
        }
    }

    void Awake()
    {
        // Unity calls only this Awake, so the base setup runs solely through this call; the same
        // holds for OnEnable and OnDisable.
        base.Awake();
        // episodeData stays null when no episode matches EpisodeCode; such a button shows as
        // locked and follows no episode's updates.
        Episode episode = PlayerProgression.Episodes.Where(x => x.Code == EpisodeCode).FirstOrDefault();
        if (episode != null)
        {
            episodeData = episode;
        }
    }

    void OnEnable()
    {
        base.OnEnable();
        if (episodeData != null)
            episodeData.OnStatsUpdated += new Episode.StatsUpdatedEventHandler(OnStatsUpdatedEventHandler);
        Refresh();
    }

    void OnDisable()
    {
        base.OnDisable();
        // Removal works with a new delegate because delegates compare equal by target and method.
        if (episodeData != null)
            episodeData.OnStatsUpdated -= new Episode.StatsUpdatedEventHandler(OnStatsUpdatedEventHandler);
    }

    private void OnStatsUpdatedEventHandler(Episode episode)
    {
        Refresh();
    }

    private void Refresh()
    {
        SetLocked(IsLocked);
        if (episodeData != null)
        {
            UpdateStatus(episodeData.Level, episodeData.CurrentProgress, episodeData.LevelTarget);
        }
    }

    public void UpdateStatus(int currentLevel, int currentProgress, int totalProgress)
    {
        if (!IsLocked)
        {
            levelCountText.text = currentLevel.ToString();

            // At 99 or above the bar is drawn full, the text shows the localized max label and a
            // global stats flag is set.
            if (currentLevel >= 99)
            {
                PlayerProgression.Statsit.Level99Reached = true;
                progressBar.sizeDelta = new Vector2(PROGRESS_BAR_SIZE, progressBar.rect.height);
                progressbarText.text = Bellaria.Localization.BellariaLanguageManager.GetText("Common.Max");
            }
            else
            {
                // The float cast avoids integer division: 30 of 120 gives a bar a quarter of
                // PROGRESS_BAR_SIZE wide and the text 30/120.
                progressBar.sizeDelta = new Vector2((float)currentProgress / totalProgress * PROGRESS_BAR_SIZE, progressBar.rect.height);
                progressbarText.text = currentProgress + "/" + totalProgress;
            }
        }
        else
        {
            progressBar.sizeDelta = new Vector2((float)episodeData.PacketCount / episodeData.PacketsNeeded * PROGRESS_BAR_SIZE, progressBar.rect.height);
            progressbarText.text = episodeData.PacketCount + "/" + episodeData.PacketsNeeded;

        }
    }
}
