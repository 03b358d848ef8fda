using System.Collections.Generic;
using Bellaria.Backend;
using Bellaria.IAP;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The highscores of an episode from the highscore server, one row each, best first, the
/// player's own row in OwnScoreColor. A locked episode also shows its unlock panel and price.
/// The tabs list the all time top or the weekly top.
/// </summary>
public class HallOfFamePanel : MonoBehaviour
{
    public Text LevelText;
    public Text[] ScoreRows = new Text[0];
    public Color OwnScoreColor = Color.green;
    public RectTransform UnlockPanel;
    public Text BuyEpisodeText;
    public Button WeeklyTopTab;
    public Button AllTimeTopTab;
    public Button FacebookButton;

    private Purchaser purchaser;
    private string userId;
    private int episode;
    private int level;
    private QueryType queryType = QueryType.AllTime;

    void Awake()
    {
        purchaser = FindObjectOfType<Purchaser>();
    }

    public void Refresh(string userId, int episode, int level)
    {
        this.userId = userId;
        this.episode = episode;
        this.level = level;

        LevelText.text = level.ToString();
        UnlockPanel.gameObject.SetActive(!GameInfo.SelectedEpisode.Available);
        if (GameManager.IAPs)
        {
            purchaser.GetFormattedPricesForEpisodes();
        }

        ShowScores(new List<HighScoreDTO>());
        HighScoreDTO query = new HighScoreDTO { EpisodeId = episode, Level = level, PlayerId = userId, Type = queryType, Limit = ScoreRows.Length };
        ServerAPI.ScoreAPI.GetScores(OnScores, query);
    }

    /// <summary>
    /// Posts the player's best score of the episode, then lists the episode again.
    /// </summary>
    public void SendAndRefresh(string userId, int bestScore, int level, int episode)
    {
        HighScoreDTO score = new HighScoreDTO { Score = bestScore, EpisodeId = episode, Level = level, PlayerId = userId, PlayerName = GameInfo.Nickname, Platform = Application.platform.ToString() };
        ServerAPI.ScoreAPI.PostScore(result => Refresh(userId, episode, level), score);
    }

    /// <summary>
    /// Tab buttons: 0 all time, 1 weekly (QueryType).
    /// </summary>
    public void SelectTab(int queryType)
    {
        this.queryType = (QueryType)queryType;
        Refresh(userId, episode, level);
    }

    /// <summary>
    /// Episode products start from the second episode, as BuyEpisode's ids.
    /// </summary>
    public void ChangePricesEpisode(List<string> prices)
    {
        if (prices.Count > 0)
        {
            BuyEpisodeText.text = prices[Mathf.Clamp(GameManager.SelectedEpisodeIndex - 1, 0, prices.Count - 1)];
        }
    }

    /// <summary>
    /// Where the tabs lead: 0 back to the episode menu, 1 the same with the Facebook button below,
    /// 2 back to the results' continue button with the Facebook button below.
    /// </summary>
    public void UpdateNavigation(int option)
    {
        Navigation nav = new Navigation();
        nav.mode = Navigation.Mode.Explicit;
        if (option == 2)
        {
            nav.selectOnLeft = MenuEvents.instance.ContinueButton.GetComponent<Button>();
        }
        else
        {
            nav.selectOnLeft = GameObject.FindGameObjectWithTag("EpisodePanel").GetComponent<Button>();
        }
        if (option > 0)
        {
            nav.selectOnDown = FacebookButton;
        }
        nav.selectOnRight = AllTimeTopTab;
        WeeklyTopTab.navigation = nav;
        nav.selectOnLeft = WeeklyTopTab;
        nav.selectOnRight = null;
        AllTimeTopTab.navigation = nav;
    }

    private void OnScores(Result<List<HighScoreDTO>> result)
    {
        // BellariaHTTPManager hands a null result for a failed request.
        if (result == null || !result.Success || result.Data == null)
        {
            ShowScores(new List<HighScoreDTO>());
            if (ScoreRows.Length > 0)
            {
                ScoreRows[0].text = Bellaria.Localization.BellariaLanguageManager.GetText("Common.Error");
            }
            return;
        }
        ShowScores(result.Data);
    }

    private void ShowScores(List<HighScoreDTO> scores)
    {
        for (int i = 0; i < ScoreRows.Length; i++)
        {
            if (i < scores.Count)
            {
                ScoreRows[i].text = (i + 1) + ". " + scores[i].PlayerName + "  " + scores[i].Score;
                ScoreRows[i].color = scores[i].PlayerId == userId ? OwnScoreColor : Color.white;
            }
            else
            {
                ScoreRows[i].text = string.Empty;
            }
        }
    }
}
