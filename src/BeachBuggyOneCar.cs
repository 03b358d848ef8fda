using System.Linq;
/// <summary>
/// Vehicle with ID Fifth, unlocked by purchase or by reaching PacketsNeeded packets.
/// </summary>
public class BeachBuggyOneCar : Vehicle
{
    public BeachBuggyOneCar()
    {
    } //End of BeachBuggyOneCar.

    public override int PacketsNeeded
    {
        get
        {
            return 40;
        } //End of get.
    } //End of PacketsNeeded.

    public override string PrefabName
    {
        get
        {
            return "BeachBuggyOne";
        } //End of get.
    } //End of PrefabName.

    public override bool Available
    {
        get
        {
            // A bought vehicle is available whatever its packet count.
            if(Bought)
            {
                return true;
            } //End of if.

            // If progression holds no Fifth entry, FirstOrDefault gives 0, so with 40 needed the
            // vehicle stays locked until bought. With several Fifth entries, only the first one's
            // count is used.
            if(PlayerProgression.Vehicles.Where(x => x.GetID() == Enums.Vehicle.Fifth).Select(x => x.PacketCount).FirstOrDefault() >= PacketsNeeded)
            {
                return true;
            } //End of if.
            return false;
        } //End of get.
    } //End of Available.

    public override string LanguageKey
    {
        get
        {
            return "Vehicle.Fifth";
        } //End of get.
    } //End of LanguageKey.

    public override string Name
    {
        get
        {
            return "Beachbuggy Car";
        }
    } //End of Name.

    public override string DescriptionLanguageKey
    {
        get
        {
            return "Vehicle.FifthDescription";
        }
    } //End of DescriptionLanguageKey.

	public override BaseCarSettings CarSettings 
	{
		get
		{
			// Each read builds a new settings object, so changes made to one are not seen by the
			// next read.
			return new BeachBuggyOneSettings();
		} //End of get.
	} //End of CarSettings.

    public override string Path
    {
	    get
        {
		    return "Vehicles/BeachBuggyOneColored";
	    } //End of get.
    } //End of Path.

    public override float MinRpm
    {
        get
        {
            return 0.25f;
        } //End of get.
    } //End of MinRpm.

    public override float MaxRpm
    {
        get
        {
            return 0.55f;
        } //End of get.
    } //End of MaxRpm.

    public override Enums.Vehicle GetID()
    {
        return Enums.Vehicle.Fifth;
    } //End of GetID.
} //End of BeachBuggyOneCar.
