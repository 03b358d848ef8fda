/*
 * While this object is enabled, its button is wired into explicit navigation between MenuButton,
 * SpecialButton and the game's play button. Disabling it relinks those two buttons to each other
 * and moves focus to the play button.
 */
using UnityEngine;
using UnityEngine.UI;


public class BoxRewardButton : MonoBehaviour
{
    public Button MenuButton;

    public Button SpecialButton;


    /// <summary>
    /// A struct shared by both methods: each assignment copies it, and fields left unset keep
    /// whatever an earlier step wrote.
    /// </summary>
    Navigation tempNav;

    void OnEnable()
    {
        tempNav.mode = Navigation.Mode.Explicit;
        tempNav.selectOnDown = GetComponent<Button>();
        tempNav.selectOnLeft = GetComponent<Button>();
        MenuButton.navigation = tempNav;

        tempNav.selectOnUp = GetComponent<Button>();
        tempNav.selectOnRight = GetComponent<Button>();
        tempNav.selectOnDown = UIManagerGame.instance.playButton;
        tempNav.selectOnLeft = UIManagerGame.instance.playButton;
        SpecialButton.navigation = tempNav;
    }
    void OnDisable()
    {
        tempNav.mode = Navigation.Mode.Explicit;
        tempNav.selectOnDown = SpecialButton;
        tempNav.selectOnLeft = SpecialButton;
        MenuButton.navigation = tempNav;

        tempNav.selectOnUp = MenuButton;
        tempNav.selectOnRight = MenuButton;
        tempNav.selectOnDown = UIManagerGame.instance.playButton;
        tempNav.selectOnLeft = UIManagerGame.instance.playButton;
        SpecialButton.navigation = tempNav;
        MenuEvents.instance.FocusOnPlayButton();
    }
}
