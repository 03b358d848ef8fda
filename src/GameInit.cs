using UnityEngine;
using UnityEngine.SceneManagement;
using Bellaria;
using System.Linq;

/// <summary>
/// Scene bootstrap for a play session. It creates the persistent GameManager on the first load,
/// loads the selected episode's level, turns on the tutorial for new players and spawns the chosen
/// vehicle with its customisations.
/// </summary>
public class GameInit : MonoBehaviour
{
    public static event MusicChangeEventHandler OnMusicChange;
    public delegate void MusicChangeEventHandler(Enums.UIState uiState);
    static GameInit _instance = null;
    private static bool GameStarted;
    public GameObject GameManagerGO;
    public bool LEVEL_DEBUG = false;
    public static GameInit instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<GameInit>();
            }
            return _instance;
        }
    }

    private GameObject car;

    private void Awake()
    {
        // Capped at 60 frames per second. Death and pause flags are static, so they survive a
        // scene reload and have to be cleared here on every load.
        Application.targetFrameRate = 60;
        GameManager.IsDead = false;
        GameManager.IsPaused = false;

        // GameStarted is static, so only the first load spawns the GameManager prefab and plays
        // the intro. Later loads reuse the existing manager, which is kept with DontDestroyOnLoad,
        // and switch the UI straight to the game state.
        if (!GameStarted)
        {
            GameStarted = true;
            // The menu's select buttons read the progression in their Awake, so it is loaded before the prefab wakes.
            if (!LEVEL_DEBUG && !PlayerProgression.Initialized) BellariaUtils.InitBOBGame();
            Instantiate(GameManagerGO);
            AnimationManager.instance.PlayIntro();
        }
        else
        {
            // Game Manager Singleton has been initialized, so UIManagerGame is already loaded as well.
            UIManagerGame.instance.UIStateChange(Enums.UIState.Game);
        }

        if (LEVEL_DEBUG == false)
        {
            // Once progression data is loaded, any generator already placed in the scene is
            // destroyed so that the episode's level prefab, loaded in Start, is the one that runs.
            // Without progression data, the game data is initialised instead.
            if (PlayerProgression.Initialized)
            {
                if (FindObjectOfType<RalvarexGenerator>() != null)
                {
                    Debug.Log("Scenessä oleva kenttä ei ole voimassa, koska nakkivene!");
                    Destroy(FindObjectOfType<RalvarexGenerator>());
                }
            }
            else
            {
                BellariaUtils.InitBOBGame();
            }
        }
    }

    private void Start()
    {
        if (GameInfo.EventGoingOn)
        {
            GameEvents.instance.StartCoroutine("EventCountDownTimer", 1f);
        }

        if (LEVEL_DEBUG == false)
        {
            // Always set episode according to GameManager execpt if level_debug
            GameInfo.SetEpisode(GameManager.SelectedEpisodeIndex);

            // Is tutorial played
            if (PlayerProgression.NewPlayerTutorialPlayed)
            {
                Instantiate(Resources.Load(GameInfo.SelectedEpisode.LevelFolder + "/1"));
            }
            else
            {
                // Whether the tutorial is played or not, the same level prefab is loaded. If
                // loading it throws, the level is loaded again without the tutorial; if only
                // enabling TutorialManager throws, the level already loaded stays the only one.
                GameObject generator = null;
                try
                {
                    generator = Instantiate(Resources.Load(GameInfo.SelectedEpisode.LevelFolder + "/1")) as GameObject;
                    GetComponent<TutorialManager>().enabled = true;
                }
                catch (System.Exception)
                {
                    if (generator == null)
                        generator = Instantiate(Resources.Load(GameInfo.SelectedEpisode.LevelFolder + "/1")) as GameObject;
                }
            }

            // OnMusicChange has no null check, so at least one subscriber must be registered
            // before this runs. Otherwise the event is raised later, when UIManagerGame switches
            // to the Game state.
            if (GameManager.currentUIState == Enums.UIState.Game)
            {
                RalvarexGenerator.instance.drawFlatTerrain = false;
                BobSoundManager.instance.TogglePause(false);
                OnMusicChange(Enums.UIState.Game);
            }
            else
            {
                // Wait for the Game state from UIManagerGame
            }
        }
        else
        {
            SeedData();
        }
        // The vehicle is only spawned when no Player-tagged object exists, so a car already placed
        // in the scene is kept.
        if (GameInfo.SelectedVehicle != null && GameObject.FindGameObjectWithTag("Player") == null)
        {
            // Always set vehicle according to GameManager
            GameInfo.SetVehicle(GameManager.SelectedVehicleIndex);

            // An index of -1 means a random vehicle, which has no panel slot to mark.
            if(GameManager.SelectedVehicleIndex != -1)
              FindObjectOfType<VehicleInfoPanelScript>().InstantiatedIndex = GameManager.SelectedVehicleIndex;

            car = Instantiate(Resources.Load<GameObject>(GameInfo.SelectedVehicle.Path));
            car.name = GameInfo.SelectedVehicle.PrefabName;

            // SecondaryVehicleIndex has to be set before HandleAllCustomizations, because the
            // colour, sticker, hubcap and special getters choose their PlayerPrefs key from it.
            GameManager.instance.SecondaryVehicleIndex = (int)GameInfo.SelectedVehicle.GetID();
            CustomizationManager.instance.HandleAllCustomizations();
            SmoothCamera2D.instance.SetTarget(GameObject.FindGameObjectWithTag("Player").transform);
        }
    }

    private void SeedData()
    {
        Debug.Log("DEBUG_FEATURE");

        var generator = FindObjectOfType<RalvarexGenerator>();
    }
}
