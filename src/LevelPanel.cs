/*
 * Shows an overall level built from the episode levels and recomputes it whenever an episode
 * reports updated stats. Each refresh posts the value to the leaderboard and stores it in
 * UIManagerGame.playerLevel. Handlers are attached only while the panel is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using Bellaria.GameServices;

public class LevelPanel : MonoBehaviour 
{
  public Text LevelText;

  void OnDisable()
  {
    foreach (Episode episode in PlayerProgression.Episodes)
    {
      episode.OnStatsUpdated -= OnStatsUpdatedEventHandler;
    }
  }
  
  void OnEnable()
  {
    foreach (Episode episode in PlayerProgression.Episodes)
    {
      episode.OnStatsUpdated += OnStatsUpdatedEventHandler;
    }
    
    Refresh();
  }
  
  private void Refresh()
  {
    int overallLevel = 1;
    
    foreach (Episode episode in PlayerProgression.Episodes)
    {
      if (episode.Level > 1)
      {
        // Episodes at level 1 add nothing: levels 1, 3 and 4 give 3 + 4 = 7, and if every episode
        // is at 1 the result stays 1.
        if (overallLevel == 1)
        {
          overallLevel = episode.Level;
        }
        else
        {
          overallLevel += episode.Level;
        }
      }
    }
    
    BellariaGameService.Instance.PostToLeaderBoard(overallLevel);
    
    UIManagerGame.playerLevel = overallLevel;
    LevelText.text = overallLevel.ToString();
  }
  
  private void OnStatsUpdatedEventHandler(Episode episode)
  {
    Refresh ();
  }
  
}
