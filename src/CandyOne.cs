/*
 * Candy episode: constants for Episode.Level's target growth, a level folder path, gravel sound
 * paths and an unlock check. The check passes when the episode is bought or when the CandyOne
 * progression entry holds at least PacketsNeeded packets, 10 by default.
 */
using System.Linq;

public class CandyOne : Episode
{
    public override Enums.Episode Code
    {
        get
        {
            // This code selects both the progression entry read by Available and the Code other
            // systems see, so it is Candy's own.
            return Enums.Episode.CandyOne;
        }
    }

    public override string Name
    {
        get
        {
            return "Candy";
        }
    }

    public override bool Available
    {
        get
        {

            if (Bought)
                return true;

            // FirstOrDefault returns 0 when PlayerProgression has no CandyOne entry, so a missing
            // entry counts as no packets rather than throwing.
            int packetCount = PlayerProgression.Episodes.Where(x => x.Code == Enums.Episode.CandyOne).Select(x => x.PacketCount).FirstOrDefault();
            
            if (packetCount >= PacketsNeeded)
                return true;
            return false;
        }
    }

    // Episode One Value Changes

    public override float FirstLevelTargetDistance
    {
        get
        {
            // The first target of 900 matches Africa; with 10 percent growth the second target is
            // 900 + 90 = 990, which rounds to 1000.
            return 900;
        }
    }

    public override float TargetDistancePercentualIncrease
    {
        get
        {
            return 10;
        }
    }

    public override float TargetDistanceDivider
    {
        get
        {
            return 42;
        }
    }

    public override string LevelFolder
    {
        get
        {
            return "Episodes/CanyonOne/Levels";
        }
    }

    public override string TireEffectPath
    {
        get
        {
            return "Sounds/FX/suti_gravel";
        }
    }

    public override string BrakeEffectPath
    {
        get
        {
            return "Sounds/FX/jarrutus_gravel";
        }
    }
}
