/*
 * Reflects the Google Play connection state. On each enable, it shows the switch image and allows
 * the achievements and leaderboards buttons only while connected.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayGamePanel : MonoBehaviour
{
    public Button achievementsButton, leaderboardsButton;
    public RectTransform switchOn;

    bool status;

    void OnEnable()
    {
        status = SA_Singleton<GooglePlayConnection>.Instance.IsConnected;

        if (status)
        {
            switchOn.GetComponent<Image>().enabled = true;
            achievementsButton.interactable = true;
            leaderboardsButton.interactable = true;
        }
        else
        {
            switchOn.GetComponent<Image>().enabled = false;
            achievementsButton.interactable = false;
            leaderboardsButton.interactable = false; 
        }
    }

    public void UpdateStatus(bool status)
    {
        this.status = status;
        // Rerunning OnEnable refreshes the panel, which reads the connection state again.
        OnEnable();
    }
}
