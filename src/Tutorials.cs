/*
 * Places tutorial or bonus screens under the spot transform and fires the ShowTutorial animation
 * trigger. At each level start, once the new-player tutorial has played, Start shows one random
 * screen. showNewPlayerTutorial instead shows a chosen tutorial after a delay and then eases the
 * game to a full stop. Awake sets a static instance for other code to use.
 */
using UnityEngine;
public class Tutorials : MonoBehaviour {

    public RectTransform spot;
    public GameObject[] tutorials;
    public GameObject[] easterEggs;
    public GameObject[] eventTutorials;
    Animator anim;

	public static Tutorials instance;

    /// <summary>
    /// Held for latePause, since Invoke cannot pass arguments.
    /// </summary>
    private int _tutorialNumber; 

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start () {

        if(anim == null)
        {
            anim = GetComponentInChildren<Animator>();
        }

        if(GameManager.LevelStarted && PlayerProgression.NewPlayerTutorialPlayed)
        {
            showTutorial();
        }
	}
	
	public void showTutorial()
    {
        int minIndex = 0;
        int maxIndex = 2;

        GameObject tutorial;

        // During an event, a random event tutorial replaces the level-based pick.
        if (GameInfo.EventGoingOn)
        {
            tutorial = Instantiate(eventTutorials[UnityEngine.Random.Range(0, eventTutorials.Length)], new Vector2(0f, 0f), Quaternion.identity);
        }
        else
        {
            // Level 10 or lower picks index 0 or 1, levels 11 to 30 pick 0 to 7, and levels 31 to
            // 99 fall to the last branch.
            if (UIManagerGame.playerLevel <= 10)
            {
                maxIndex = 2;
            }
            else if (UIManagerGame.playerLevel <= 30 && UIManagerGame.playerLevel > 10)
            {
                maxIndex = 8;
            }
            else if (UIManagerGame.playerLevel >= 100)
            {
                minIndex = 8;
                maxIndex = tutorials.Length + 1;
            }
            else
            {
                maxIndex = tutorials.Length + 1;
            }

            // The max is exclusive, so maxIndex = tutorials.Length + 1 lets randomIndex hit Length and pick a
            // bonus screen. With 12 tutorials, level 50 gives a 1 in 13 chance and level 100+
            // (range 8..12) gives 1 in 5.
            int randomIndex = UnityEngine.Random.Range(minIndex, maxIndex);

            if (randomIndex >= tutorials.Length)
            {
                tutorial = Instantiate(easterEggs[UnityEngine.Random.Range(0, easterEggs.Length)], new Vector2(0f, 0f), Quaternion.identity);
            }
            else
            {
                tutorial = Instantiate(tutorials[randomIndex], new Vector2(0f, 0f), Quaternion.identity);
            }
        }

        tutorial.transform.SetParent(spot, false);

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

        GameObject tutorial = Instantiate(tutorials[_tutorialNumber], new Vector2(0f, 0f), Quaternion.identity);
        // Both animators use unscaled time so they keep playing after timeScale reaches zero.
        tutorial.GetComponent<Animator>().updateMode = AnimatorUpdateMode.UnscaledTime;
        tutorial.transform.SetParent(spot, false);

        if (anim == null)
        {
            anim = GetComponentInChildren<Animator>();
        }

        anim.updateMode = AnimatorUpdateMode.UnscaledTime;
        anim.SetTrigger("ShowTutorial");

        // With factor 2 the slowdown takes about half a real second.
        StartCoroutine("SmoothPause", 2f);
    }

    System.Collections.IEnumerator SmoothPause(float slowmoFactor) {
        bool tutorialPaused = false;
		float scale = 1f;
		while(!tutorialPaused){
			// Scale falls by the factor each real second and is clamped at 0; at factor 2 it hits
			// zero after about 0.5 s.
			scale -= (Time.unscaledDeltaTime * slowmoFactor);
            if (scale < 0f){ scale = 0f; }
			Time.timeScale = scale;
            if(scale <= 0f)
            {
                tutorialPaused = true;

                // Set only once the game is fully stopped.
                TutorialManager.instance.TutorialPaused = true;
            }
			yield return null;
		}
	}
}
