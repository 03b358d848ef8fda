/*
 * Holds the main menu buttons behind a lazily found singleton. It moves controller focus between
 * the buttons, shows or hides the character through AnimationManager, and rewires the play
 * button's navigation.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using UnityEngine.UI;

public class MenuEvents : MonoBehaviour 
{
    private static MenuEvents _instance;
    public static MenuEvents instance
    {
        get
        {
            // Looks the instance up once and caches it. If none is in the scene, it stays null and
            // the search runs again on each access.
            if (_instance == null) { _instance = FindObjectOfType<MenuEvents>(); }
            return _instance;
        }
    }

    public GameObject PlayButton;
    public GameObject ContinueButton;
    public GameObject ResumeButton;
    public GameObject TapToContinueButton;
    public GameObject ValintaPlayButton;

    public bool IsPause;

    public void ShowCharacter()
    {
        AnimationManager.instance.PlayShowCharacter(true);
    }

    public void HideCharacter()
    {
        AnimationManager.instance.PlayShowCharacter(false);
    }

    public void HidePointer()
    {
        UIManagerGame.instance.Pointer.localPosition = new Vector2(0f, -256f);
        EventSystem.current.SetSelectedGameObject(null);
    }

    public void FocusOnPlayButtonDelay()
    {
        PlayButton.GetComponent<GetFocus>().GetFocusDelay(1f);
    }

    public void FocusOnPlayButton()
    {
        PlayButton.GetComponent<GetFocus>().GetFocusInstantly();
    }

    public void FocusOnContinueButton()
    {
        ContinueButton.GetComponent<GetFocus>().GetFocusDelay(.2f);
    }

    public void FocusOnResumeButton()
    {
        // IsPause makes this one-shot: focus is taken once per pause, then the flag is cleared.
        if (IsPause)
        {
            ResumeButton.GetComponent<GetFocus>().GetFocusInstantly();
            IsPause = false;
        }
    }

    public void UpdateValintaPlayButtonNavigation()
    {
        // A new Navigation leaves up and down empty, so only left and right lead anywhere; right
        // keeps the button's previous right target.
        Navigation nav = new Navigation();
        nav.mode = Navigation.Mode.Explicit;
        nav.selectOnLeft = ContinueButton.GetComponent<Button>();
        nav.selectOnRight = ValintaPlayButton.GetComponent<Button>().navigation.selectOnRight;
        ValintaPlayButton.GetComponent<Button>().navigation = nav;
    }
}
