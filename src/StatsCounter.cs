/*
 * Keeps lifetime player statistics and counts flips of the player's body. Stats is a serializable
 * record of totals, each paired with a flag marking its achievement as done. StatsCounter works
 * each frame while a level is live: it sums the signed turn angles of the object's right vector.
 * Every 270-degree build-up scores ten points, counts a flip and raises OnFlip, and the combo is
 * closed once the body has stayed off-air for half a second or nearly stopped. UpdateStats adds
 * the run's travelled distance and one death to the totals, then reports achievement progress and
 * unlocks.
 */
using Bellaria.AnalyticsSystem;
using Bellaria.GameServices;
using UnityEngine;

/// <summary>
/// Read and written through PlayerProgression.Statsit. An AchCompleted flag handled in
/// CheckAchievements turns true once its goal is reported or passed, so each goal is handled only
/// once.
/// </summary>
[System.Serializable]
public class Stats
{
    public bool MetersJumpedAchCompleted = false;
	public float MetersJumped = 0f;

    public bool OpenedPacketsAchCompleted = false;
    public int OpenedPackets = 0;

    public bool MetersTravelledAchCompleted = false;
    public float MetersTravelled = 0f;

    public bool FlipsAchCompleted = false;
    public int Flips = 0;

    public bool CustomizedCharacterAchCompleted = false;
    public bool CustomizedCharacter = false;

    public bool NameChangedAchCompleted = false;
    public bool NameChanged = false;

    public bool Level99ReachedAchCompleted = false;
    public bool Level99Reached = false;

    public bool DeathsAchCompleted = false;
    public int Deaths = 0;

    public bool UnlockMonsterAchCompleted = false;
    public bool UnlockMonster = false;

    public bool UnlockThunderAchCompleted = false;
    public bool UnlockThunder = false;

    public bool UnlockRallyAchCompleted = false;
    public bool UnlockRally = false;

    public bool UnlockBeachBuggyAchCompleted = false;
    public bool UnlockBeachBuggy = false;

    public bool UnlockTriforceAchCompleted = false;
    public bool UnlockTriforce = false;

    public bool UnlockCanyonAchCompleted = false;
    public bool UnlockCanyon = false;

    public bool UnlockWinterAchCompleted = false;
    public bool UnlockWinter = false;

    public bool UnlockBeachAchCompleted = false;
    public bool UnlockBeach = false;

    public bool UnlockSuzhouAchCompleted = false;
    public bool UnlockSuzhou = false;

    public bool UnlockAfricaAchCompleted = false;
    public bool UnlockAfrica = false;

    public float OverallGametime = 0f;

    public int TotalEpisodesPartsCount = 0;
    public int OwnedEpisodesPartsCount = 0;

    public int TotalCharacterPartsCount = 0;
    public int OwnedCharacterPartsCount = 0;

    public int TotalVehiclesPartsCount = 0;
    public int OwnedVehiclesPartsCount = 0;

    public int TotalCustomizationItems = 0;
    public int OwnedCustomizationItems = 0;

    public int TotalTotalCount = 0;
    public int OwnedTotalCount = 0;


}

public class StatsCounter : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; a later instance replaces the earlier one.
    /// </summary>
    public static StatsCounter instance = null;
    /// <summary>
    /// Points for the current combo, ten per flip, cleared in ResetScore after the final feedback.
    /// </summary>
    int spinScore = 0;
    Vector2 currentForward;
    Vector2 lastForward;
    Transform myTransform;
    Rigidbody2D myRigidbody;
    /// <summary>
    /// Signed rotation in degrees built up since the last counted flip.
    /// </summary>
    float spin = 0f;
    /// <summary>
    /// Seconds spent with CarInfo.isAir false; zeroed whenever airborne and by ResetScore.
    /// </summary>
    float checkInterval = 0f;

    public delegate void FlitEvent();

    /// <summary>
    /// Raised after each counted flip, once the score, counters and spin reset are done.
    /// </summary>
    public static event FlitEvent OnFlip;

	// Flip count only resets on start/death. Don't create annoyances like
	// resetting when the player gets grounded.

	public static int flipCount = 0;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        myTransform = transform;
        lastForward = myTransform.right;
        myRigidbody = GetComponent<Rigidbody2D>();
    }
    

	// Specifying when we should be allowed to score.

	public static bool Scoring = false;
	
    void Update()
    {
	    // Nothing is counted while paused, before the level starts or after death, including play
	    // time.
	    if (GameManager.IsPaused || !GameManager.LevelStarted || (GameManager.IsDead))
		    return;

        PlayerProgression.Statsit.OverallGametime += Time.deltaTime;
        if(!CarInfo.isAir)
            checkInterval += Time.deltaTime;
        else
            checkInterval = 0;

        currentForward = transform.right;

        // Vector3.Angle is unsigned (0 to 180), so the cross product below supplies the direction.
        float angle = Vector3.Angle(currentForward, lastForward);

        // lastForward is not advanced for turns of 0.01 degrees or less, so tiny per-frame
        // rotations build up against the old vector instead of being dropped.
        if (angle > 0.01)
        {
            // For example, lastForward (1,0) and currentForward (0,1), a counter-clockwise quarter
            // turn, give a cross z of -1 and so an angle of -90. Clockwise turns therefore add
            // positive spin.
            if (Vector3.Cross(currentForward, lastForward).z < 0)
            {
				angle = -angle;
			}

            spin += angle;
            lastForward = currentForward;

		}

	    if (Mathf.Abs(spin) > 270f)
	    {
		    // Both directions are handled identically: ten points, one flip in flipCount and in
		    // lifetime Flips, and a feedback call with false.
		    if (spin > 0)
		    {
			    spinScore += 10;
				// Track total count of flips in a jump/air-time phase.
			    flipCount += 1;
				// Track total count of flips over all gameplay.
			    PlayerProgression.Statsit.Flips += 1;
			    // Called with the running spinScore and false; ResetScore makes the same call with
			    // true.
			    AnimationManager.instance.PlayFeedbackFlip(spinScore, false);
		    }
		    else
		    {
				spinScore += 10;
				flipCount += 1;
                PlayerProgression.Statsit.Flips += 1;
                AnimationManager.instance.PlayFeedbackFlip(spinScore, false);
            }

            // The 90 degrees left of this turn carry over against its direction, so either way the
            // next flip needs a full 360 more.
            spin = -Mathf.Sign(spin) * 90f;
            // Start scoring flips.
            Scoring = true;

            if (OnFlip != null)
                OnFlip();
		}


	    // An open combo closes after more than 0.5 s with isAir false, or when speed is at most 1
	    // (sqrMagnitude <= 1).
	    if (Scoring)
	    {
		    if(checkInterval > 0.5f || myRigidbody.velocity.sqrMagnitude <= 1f)
				CheckSuccession();
		    
	    }
    }

	void OnDisable()
	{
		flipCount = 0;
	}
	

    void CheckSuccession()
    {
            ResetScore();
    }



    /// <summary>
    /// Sends the final feedback with the combo's score, then clears the score, the ground timer and
    /// Scoring, so the next flip starts a new combo.
    /// </summary>
    void ResetScore()
    {
        AnimationManager.instance.PlayFeedbackFlip(spinScore,true);
        spinScore = 0;
        checkInterval = 0;
        Scoring = false;
    }

    /// <summary>
    /// The run's distance is added before CheckAchievements, whose subtraction relies on totals
    /// that already include this run. MetersJumped is already added on each landing by
    /// SkijumpMeter.
    /// </summary>
    public void UpdateStats()
    {
	    

        PlayerProgression.Statsit.MetersTravelled += CarInfo.metersTravelled;
        PlayerProgression.Statsit.Deaths++;


        CheckAchievements();


    }

    void CheckAchievements()
    {
        // While the lifetime total before this run is 5000 or less, this run's distance is sent as
        // progress (the run that crosses 5000 too); after that the flag is set and nothing more is sent.
        if (!PlayerProgression.Statsit.MetersJumpedAchCompleted && PlayerProgression.Statsit.MetersJumped - CarInfo.metersJumped <= 5000)
        {
            if (!PlayerProgression.Statsit.MetersJumpedAchCompleted) BellariaGameService.Instance.OpenAchievement(AchieventType.Fly5000Meters, (int)CarInfo.metersJumped);
        }
        else PlayerProgression.Statsit.MetersJumpedAchCompleted = true;

        // Same rule with a 10000 threshold. For example, a 400 m run raising the total to 10300
        // gives 9900 before, so 400 is sent. A later 200 m run gives 10300 before, so the flag is
        // set and nothing is sent.
        if (!PlayerProgression.Statsit.MetersTravelledAchCompleted && PlayerProgression.Statsit.MetersTravelled - CarInfo.metersTravelled <= 10000)
        {
           if(!PlayerProgression.Statsit.MetersTravelledAchCompleted) BellariaGameService.Instance.OpenAchievement(AchieventType.Drive10000Meters, (int)CarInfo.metersTravelled);
        }
        else PlayerProgression.Statsit.MetersTravelledAchCompleted = true;


        // Each unlock block runs once. When the unlock flag is set and not yet reported, it sends
        // a level_unlock analytics event, marks the unlock reported and opens the achievement with
        // progress 1.
        if (PlayerProgression.Statsit.UnlockCanyon && !PlayerProgression.Statsit.UnlockCanyonAchCompleted)
        {
            CustomAnalyticEvents.SendCustomData("GameEvent", "level_unlock", "Canyon");
            PlayerProgression.Statsit.UnlockCanyonAchCompleted = true;
            BellariaGameService.Instance.OpenAchievement(AchieventType.Canyon, 1);
        }
        if (PlayerProgression.Statsit.UnlockWinter && !PlayerProgression.Statsit.UnlockWinterAchCompleted)
        {
            CustomAnalyticEvents.SendCustomData("GameEvent", "level_unlock", "Winter");
            PlayerProgression.Statsit.UnlockWinterAchCompleted = true;
            BellariaGameService.Instance.OpenAchievement(AchieventType.Winter, 1);
        }
        if (PlayerProgression.Statsit.UnlockBeach && !PlayerProgression.Statsit.UnlockBeachAchCompleted)
        {
            CustomAnalyticEvents.SendCustomData("GameEvent", "level_unlock", "Beach");
            PlayerProgression.Statsit.UnlockBeachAchCompleted = true;
            BellariaGameService.Instance.OpenAchievement(AchieventType.Beach, 1);
        }
        if (PlayerProgression.Statsit.UnlockSuzhou && !PlayerProgression.Statsit.UnlockSuzhouAchCompleted)
        {
            CustomAnalyticEvents.SendCustomData("GameEvent", "level_unlock", "Suzhou");
            PlayerProgression.Statsit.UnlockSuzhouAchCompleted = true;
            BellariaGameService.Instance.OpenAchievement(AchieventType.Suzhou, 1);
        }
        if (PlayerProgression.Statsit.UnlockAfrica && !PlayerProgression.Statsit.UnlockAfricaAchCompleted)
        {
            CustomAnalyticEvents.SendCustomData("GameEvent", "level_unlock", "Africa");
            PlayerProgression.Statsit.UnlockAfricaAchCompleted = true;
            BellariaGameService.Instance.OpenAchievement(AchieventType.Africa, 1);
        }


        // Car unlocks follow the same once-only pattern with a car_unlock event; the beach buggy
        // is reported as "Buggy".
        if (PlayerProgression.Statsit.UnlockMonster && !PlayerProgression.Statsit.UnlockMonsterAchCompleted)
        {
            CustomAnalyticEvents.SendCustomData("GameEvent", "car_unlock", "Monster");
            PlayerProgression.Statsit.UnlockMonsterAchCompleted = true;
            BellariaGameService.Instance.OpenAchievement(AchieventType.Monster, 1);
        }
        if (PlayerProgression.Statsit.UnlockThunder && !PlayerProgression.Statsit.UnlockThunderAchCompleted)
        {
            CustomAnalyticEvents.SendCustomData("GameEvent", "car_unlock", "Thunder");
            PlayerProgression.Statsit.UnlockThunderAchCompleted = true;
            BellariaGameService.Instance.OpenAchievement(AchieventType.Thunder, 1);
        }
        if (PlayerProgression.Statsit.UnlockRally && !PlayerProgression.Statsit.UnlockRallyAchCompleted)
        {
            CustomAnalyticEvents.SendCustomData("GameEvent", "car_unlock", "Rally");
            PlayerProgression.Statsit.UnlockRallyAchCompleted = true;
            BellariaGameService.Instance.OpenAchievement(AchieventType.Rally, 1);
        }
        if (PlayerProgression.Statsit.UnlockBeachBuggy && !PlayerProgression.Statsit.UnlockBeachBuggyAchCompleted)
        {
            CustomAnalyticEvents.SendCustomData("GameEvent", "car_unlock", "Buggy");
            PlayerProgression.Statsit.UnlockBeachBuggyAchCompleted = true;
            BellariaGameService.Instance.OpenAchievement(AchieventType.Buggy, 1);

        }
        if (PlayerProgression.Statsit.UnlockTriforce && !PlayerProgression.Statsit.UnlockTriforceAchCompleted)
        {
            CustomAnalyticEvents.SendCustomData("GameEvent", "car_unlock", "Triforce");
            PlayerProgression.Statsit.UnlockTriforceAchCompleted = true;
            BellariaGameService.Instance.OpenAchievement(AchieventType.Triforce, 1);

        }
    }

}
