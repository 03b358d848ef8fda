using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The result of an event run: overtakes against the target and the customization boxes won,
/// which the panel's open button (GameEvents.OnCustomizationPacketsButtonClick) opens.
/// </summary>
public class EventResultPanel : MonoBehaviour
{
    private static EventResultPanel _instance;
    public static EventResultPanel instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<EventResultPanel>();
            }
            return _instance;
        }
    }

    public Text OvertakenText;
    public Text RewardText;

    public void ShowResults()
    {
        OvertakenText.text = GameInfo.OvertakenAmount + "/" + GameInfo.TargetOvertakeAmount;
        RewardText.text = "+" + GameInfo.EventRewardAmount;
    }
}
