/*
 * Africa episode: fixed tuning values that Episode.Level turns into level targets, the folder its
 * levels load from, gravel sound paths, and an unlock rule. Unless the episode is bought, it needs
 * 20 packets instead of the base 10.
 */
using System.Linq;

public class AfricaOne : Episode
{
    public override Enums.Episode Code
    {
        get {
            return Enums.Episode.AfricaOne;
        }
    }

    public override string Name
    {
        get
        {
            return "Africa";
        }
    }

    public override int PacketsNeeded
    {
        get { return 20; }
    }

    public override bool Available
    {
        get {

            if (Bought)
                return true;

            // The count comes from the PlayerProgression entry with this episode's code, not from
            // this instance. With no such entry FirstOrDefault gives 0, so only a purchase unlocks
            // the episode.
            int packetCount = PlayerProgression.Episodes.Where(x => x.Code == Enums.Episode.AfricaOne).Select(x => x.PacketCount).FirstOrDefault();
            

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
        get {
            return "Episodes/AfricaOne/Levels";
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
