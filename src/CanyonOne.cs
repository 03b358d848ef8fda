/*
 * Canyon episode: a 600 first target plus the shared 10 and 42 growth values for Episode.Level,
 * its level folder, gravel sound paths, and an unlock check based on purchase or on packets
 * collected for CanyonOne.
 */
using System.Linq;

public class CanyonOne : Episode
{
    public override Enums.Episode Code
    {
        get
        {
            return Enums.Episode.CanyonOne;
        }
    }

    public override string Name
    {
        get {
            return "Canyon";
        }
    }

    public override bool Available
    {
        get
        {

            if (Bought)
                return true;

            // Looks up packets through PlayerProgression by code. When no entry matches the count
            // is 0, and it is compared with the base PacketsNeeded of 10.
            int packetCount = PlayerProgression.Episodes.Where(x => x.Code == Enums.Episode.CanyonOne).Select(x => x.PacketCount).FirstOrDefault();
            
            if (packetCount >= PacketsNeeded)
                return true;
            return false;
        }
    }

    // Episode One Value Changes

    public override float FirstLevelTargetDistance
    {
        get { 
            // Under Episode.Level, 600 grows by 60 to 660, which rounds to 700 for the second
            // target.
            return 600; 
        }
    }

    public override float TargetDistancePercentualIncrease
    {
        get { 
            return 10; 
        }
    }

    public override float TargetDistanceDivider
    {
        get { 
            return 42;
        }
    }

    public override string LevelFolder
    {
        get {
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
