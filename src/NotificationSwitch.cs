/*
 * Toggle for the player's notification preference, which hides itself when notifications are
 * turned off in GameManager.
 */
using UnityEngine;
using Bellaria.AnalyticsSystem;

using UnityEngine.UI;

public class NotificationSwitch : MonoBehaviour 
{
    public Image SwitchOn;
  
    void OnEnable()
    {
        if (GameManager.NotificationsEnabled)
        {
            SwitchOn.enabled = GameInfo.NotificationsEnabled;
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void OnSwitchButtonClick()
    {
        CustomAnalyticEvents.SendCustomData("MenuEvent", "menu", "NotificationSwitch");

        // Flips the stored preference and mirrors it in the switch image.
        GameInfo.NotificationsEnabled = !GameInfo.NotificationsEnabled;
        SwitchOn.enabled = GameInfo.NotificationsEnabled;
    }

}
