using UnityEngine;
/// <summary>
/// Shows a random tip or bonus screen when a level starts, and timed new-player tutorials that ease
/// the game into a pause.
/// </summary>
public class Tutorials : MonoBehaviour {

    public RectTransform spot;
    public GameObject[] tutorials;
    public GameObject[] easterEggs;
    public GameObject[] eventTutorials;
    Animator anim;

	public static Tutorials instance;

    private int _tutorialNumber; 

    void Awake()
    {
        // The last instance to run Awake becomes the shared one.
        instance = this;
    }

    // Use this for initialization
    void Start () {

        if(anim == null)
        {
            anim = GetComponentInChildren<Animator>();
        }

        // No random tip is shown until the new-player tutorial has been played.
        if(GameManager.LevelStarted && PlayerProgression.NewPlayerTutorialPlayed)
        {
            showTutorial();
        }
	}
	
	public void showTutorial()
    {
        int num1 = 0;
        int num2 = 2;

        GameObject __tut;

        if (GameInfo.EventGoingOn)
        {
            // During an event only event tutorials are shown, never bonus screens.
            __tut = (GameObject)Instantiate(eventTutorials[UnityEngine.Random.Range(0, eventTutorials.Length)], new Vector2(0f, 0f), Quaternion.identity);
        }
        else
        {
            if (UIManagerGame.playerLevel <= 10)
            {
                num2 = 2;
            }
            else if (UIManagerGame.playerLevel <= 30 && UIManagerGame.playerLevel > 10)
            {
                num2 = 8;
            }
            else if (UIManagerGame.playerLevel >= 100)
            {
                num1 = 8;
                num2 = tutorials.Length + 1;
            }
            else
            {
                num2 = tutorials.Length + 1;
            }

            // The max is exclusive, so num2 = tutorials.Length + 1 lets ran hit Length and pick a
            // bonus screen. With 12 tutorials, level 50 gives a 1 in 13 chance and level 100+
            // (range 8..12) gives 1 in 5.
            int ran = UnityEngine.Random.Range(num1, num2);

            if (ran >= tutorials.Length)
            {
                __tut = (GameObject)Instantiate(easterEggs[UnityEngine.Random.Range(0, easterEggs.Length)], new Vector2(0f, 0f), Quaternion.identity);
            }
            else
            {
                __tut = (GameObject)Instantiate(tutorials[ran], new Vector2(0f, 0f), Quaternion.identity);
            }
        }

        __tut.transform.SetParent(spot, false);

        anim.SetTrigger("ShowTutorial");
    }

    public void showNewPlayerTutorial(int tutNum, float time)
    {
        _tutorialNumber = tutNum;

        // Invoke counts scaled time, so the delay is in game seconds.
        Invoke("latePause", time);
    }

    void latePause()
    {
        BobSoundManager.instance.TogglePause(true);

        GameObject __tut = (GameObject)Instantiate(tutorials[_tutorialNumber], new Vector2(0f, 0f), Quaternion.identity);
        // Unscaled animators keep playing once timeScale reaches 0.
        __tut.GetComponent<Animator>().updateMode = AnimatorUpdateMode.UnscaledTime;
        __tut.transform.SetParent(spot, false);

        if (anim == null)
        {
            anim = GetComponentInChildren<Animator>();
        }

        anim.updateMode = AnimatorUpdateMode.UnscaledTime;
        anim.SetTrigger("ShowTutorial");

        StartCoroutine("SmoothPause", 2f);
    }

    /// <summary>
    /// Scale drops by slowmoFactor per real second; at 2 it reaches 0 after 0.5 s. timeScale is not
    /// restored here.
    /// </summary>
    System.Collections.IEnumerator SmoothPause(float slowmoFactor) {
        bool tutorialPaused = false;
		float scale = 1f;
		while(!tutorialPaused){
			scale -= (Time.unscaledDeltaTime * slowmoFactor);
            if (scale < 0f){ scale = 0f; }
			Time.timeScale = scale;
            if(scale <= 0f)
            {
                tutorialPaused = true;

                // Flagged only after the game has fully stopped.
                TutorialManager.instance.TutorialPaused = true;
            }
			yield return null;
		}
	}
}
