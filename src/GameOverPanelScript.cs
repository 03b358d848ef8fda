using Bellaria.AdsSystem;
using UnityEngine;

/// <summary>
/// The end of a run: the boxes collected in it are announced in the menu, and while an ad can
/// double them the double-boxes button is offered.
/// </summary>
public class GameOverPanelScript : MonoBehaviour
{
    private static GameOverPanelScript _instance;
    public static GameOverPanelScript instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<GameOverPanelScript>();
            }
            return _instance;
        }
    }

    public GameObject DoubleBoxesButton;

    public void CheckThisSessionBoxCount()
    {
        int boxes = Car.instance.CollectedBoxesThisSession;
        if (boxes > 0)
        {
            AnimationManager.instance.PlayCollectedGifts(Car.instance.DoubleBoxes ? boxes * 2 : boxes);
        }
        DoubleBoxesButton.SetActive(boxes > 0 && !Car.instance.DoubleBoxes && GameManager.AdsEnabled && AdsSystem.adsSystem.RewardVideosAvailable());
    }
}
