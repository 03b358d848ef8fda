/*
 * Base for each episode: subclasses supply constant tuning and paths, and this class holds the
 * saved stats and derives the level from TotalScore. Assigning Bought, TotalScore or PacketCount
 * raises OnStatsUpdated for any subscribers, so Load can raise it up to three times. LevelTarget
 * and CurrentProgress are refreshed only as a side effect of reading Level.
 */
using UnityEngine;

public abstract class Episode
{
    public delegate void StatsUpdatedEventHandler(Episode episode);
    public event StatsUpdatedEventHandler OnStatsUpdated;

    public abstract bool Available { get; }
    public abstract float FirstLevelTargetDistance { get; }
    public abstract float TargetDistancePercentualIncrease { get; }
    public abstract float TargetDistanceDivider { get; }
    public abstract string Name { get; }
    public abstract Enums.Episode Code{ get; }
    public abstract string LevelFolder { get; }
    public abstract string TireEffectPath { get; }
    public abstract string BrakeEffectPath { get; }

    public void Load(SerializableEpisode serializableEpisode)
    {
        BestScore = serializableEpisode.BestScore;
        TotalScore = serializableEpisode.TotalScore;
        Bought = serializableEpisode.Bought;
        PacketCount = serializableEpisode.PacketCount;
    }

    private bool _bought;
    public bool Bought
    {
        get
        {
            return _bought;
        }
        set
        {
            _bought = value;

            if (OnStatsUpdated != null)
                OnStatsUpdated(this);
        }
    }
    private int _LevelTarget;
    public int LevelTarget
    {
        get
        {
            return _LevelTarget;
        }
    }

    private int _CurrentProgress;
    public int CurrentProgress
    {
        get
        {
            return _CurrentProgress;
        }
    }

    public virtual int Level
    {
        get
        {
            int level = 1;

            float currentTotalScore = TotalScore;
            float targetDistance = FirstLevelTargetDistance;
            float percentageIncrease = TargetDistancePercentualIncrease;
            
            // Each pass takes one level's target from the score, grows the target by the current
            // percentage, rounds it to the nearest hundred and shrinks the percentage by itself
            // divided by the divider. With 900, 10 and 42 and a TotalScore of 2000, the first pass
            // leaves 1100 with a target of 1000 at level 2. The second leaves 100 with a target of
            // 1100 at level 3, and since 100 is not above 1100, Level is 3.
            while (currentTotalScore > targetDistance)
            {
                currentTotalScore -= targetDistance;
                targetDistance += Mathf.Round(targetDistance / 100 * percentageIncrease);
                targetDistance = (int)(Mathf.Round(targetDistance / 100) * 100);
                level++;
                // Stops at level 99 and keeps that pass's target and remainder; a score exactly
                // equal to a target does not advance, because the loop test is strict.
                if (level >= 99)
                    break;
                percentageIncrease -= (percentageIncrease / TargetDistanceDivider);
            }
            _LevelTarget = (int)targetDistance;
            _CurrentProgress = (int)currentTotalScore;
            
            return level;
        }

    }

    public virtual int UILevel
    {
        get
        {
            return Level + 1;
        }
    }


    /// <summary>
    /// Unlike the other stats, setting BestScore raises no event.
    /// </summary>
    public int BestScore { get; set;}

    private int _totalScore;
    public int TotalScore
    {
        get
        {
            return _totalScore;
        }
        set
        {
            _totalScore = value;

            if (OnStatsUpdated != null)
                OnStatsUpdated(this);
        }
    }

    private int _packetCount;
    public int PacketCount
    {
        get
        {
            return _packetCount;
        }
        set
        {
            _packetCount = value;

            if (OnStatsUpdated != null)
                OnStatsUpdated(this);
        }
    }

    public virtual int PacketsNeeded
    {
        get { return 10; }
    }
}
