/*
 * Fixed settings for one episode that unlocks either by purchase or by episode packets. Available
 * compares the PacketCount of its entry in PlayerProgression.Episodes, which
 * PacketManager.UpdateProgression raises, against PacketsNeeded from the Episode base. While the
 * episode is locked, it stays a candidate for episode packets. Its target distance values are 900,
 * 10 and 42.
 */
using System.Linq;

public class SuzhouOne : Episode
{
    public override Enums.Episode Code
    {
        get { return Enums.Episode.SuzhouOne; }
    }
    public override string Name
    {
        get { return "Suzhou"; }
    }
    public override bool Available
    {
        get
        {
            if (Bought)
            {
                return true;
            }
            // When no entry has this code, the count defaults to 0.
            var packetCount = PlayerProgression.Episodes.Where(x => x.Code == Enums.Episode.SuzhouOne).Select(x => x.PacketCount).FirstOrDefault();
            if (packetCount >= PacketsNeeded)
            {
                return true;
            }
            return false;
        }
    }
    public override float FirstLevelTargetDistance
    {
        get { return 900f; }
    }
    public override float TargetDistancePercentualIncrease
    {
        get { return 10f; }
    }
    public override float TargetDistanceDivider
    {
        get { return 42f; }
    }
    public override string LevelFolder
    {
        get { return "Episodes/SuzhouOne/Levels"; }
    }
    public override string TireEffectPath
    {
        get { return "Sounds/FX/suti_gravel"; }
    }
    public override string BrakeEffectPath
    {
        get { return "Sounds/FX/jarrutus_gravel"; }
    }
}
