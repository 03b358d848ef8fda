/*
 * Beach episode: supplies a first level target of 800, the growth values Episode.Level uses, the
 * level folder, gravel sound paths and an unlock check; it keeps the base PacketsNeeded of 10.
 */
using System.Linq;

public class BeachOne : Episode
{
    public override Enums.Episode Code
    {
        get
        {
            return Enums.Episode.BeachOne;
        }
    }

    public override string Name
    {
        get
        {
            return "Beach";
        }
    }

    public override bool Available
    {
        get
        {

            if (Bought)
                return true;

            // Reads the PlayerProgression entry whose Code is BeachOne. A missing entry yields 0
            // packets, so the episode stays locked until it is bought or reaches 10 packets.
            int packetCount = PlayerProgression.Episodes.Where(x => x.Code == Enums.Episode.BeachOne).Select(x => x.PacketCount).FirstOrDefault();
            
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
            // With 10 percent growth, Episode.Level makes the second target 800 + 80 = 880, which
            // rounds to 900.
            return 800;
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
            return "Episodes/BeachOne/Levels";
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
