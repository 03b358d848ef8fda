using UnityEngine;

/// <summary>
/// New-player tutorial, enabled by GameInit: shows the TutorialNumbers of Tutorials one after the
/// other, each after its delay; Tutorials pauses the game for it and a pedal press goes on.
/// </summary>
public class TutorialManager : MonoBehaviour
{
    private static TutorialManager _instance;

    public static TutorialManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<TutorialManager>();
            }
            return _instance;
        }
    }

    public bool TutorialPaused;
    public int[] TutorialNumbers = { 0, 1 };
    public float[] TutorialDelays = { 2f, 4f };

    private int step;
    private float lastDirection;

    void Start()
    {
        // GameInit enables it in the menu too (a new player's first start); the steps run once the run is on.
        if (GameManager.currentUIState == Enums.UIState.Game)
        {
            ShowStep();
        }
    }

    void ShowStep()
    {
        Tutorials.instance.showNewPlayerTutorial(TutorialNumbers[step], TutorialDelays[step]);
    }

    void Update()
    {
        // Home or the pause menu's Exit leaves the run (out of Game, not paused): a step still waiting is not shown.
        if (GameManager.currentUIState != Enums.UIState.Game && !GameManager.IsPaused)
        {
            Tutorials.instance.CancelInvoke("latePause");
            enabled = false;
            return;
        }

        if (!TutorialPaused)
        {
            lastDirection = Car.instance.Direction;
            return;
        }

        // A new press of either pedal, not one held from before the pause.
        float direction = Car.instance.Direction;
        if (direction != 0f && direction != lastDirection)
        {
            Continue();
        }
        lastDirection = direction;
    }

    void Continue()
    {
        TutorialPaused = false;
        foreach (Transform tutorial in Tutorials.instance.spot)
        {
            Destroy(tutorial.gameObject);
        }
        BobSoundManager.instance.TogglePause(false);
        GameEvents.instance.ExternalPauseResume();

        step++;
        if (step < TutorialNumbers.Length)
        {
            ShowStep();
        }
        else
        {
            PlayerProgression.NewPlayerTutorialPlayed = true;
            BellariaUtils.SaveBOBPlayerData(null);
            enabled = false;
        }
    }
}
