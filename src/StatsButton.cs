/*
 * Each time this object is enabled, its own Button gets explicit navigation: up to the sounds
 * button, down to help, left to leaderboards.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatsButton : MonoBehaviour
{
    public Button SoundsButton;
    public Button HelpButton;
    public Button GameCenterButton;
    public Button LeaderboardsButton;

	void OnEnable ()
	{
        // A new Navigation leaves selectOnRight unset, so moving right selects nothing.
        Navigation navigation = new Navigation();
        navigation.mode = Navigation.Mode.Explicit;
        navigation.selectOnUp = SoundsButton;
        navigation.selectOnDown = HelpButton;
        navigation.selectOnLeft = LeaderboardsButton;

        GetComponent<Button>().navigation = navigation;
	}
}
