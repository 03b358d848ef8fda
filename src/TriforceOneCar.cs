/*
 * Defines the Triforce vehicle, which becomes available when it has been bought or enough packets
 * have been collected. It also supplies its prefab path, localisation keys, RPM range and tuning
 * settings.
 */
using System.Linq;

public class TriforceOneCar : Vehicle
{
    public override int PacketsNeeded => 20;
    public override string PrefabName => "TriforceOne";
    public override bool Available
    {
        get
        {
            if (Bought)
            {
                return true;
            }

            // If no progression entry matches this vehicle's ID, FirstOrDefault gives zero, which
            // stays below PacketsNeeded.
            var packetsCount = PlayerProgression.Vehicles.Where(x => x.GetID() == Enums.Vehicle.Sixth)
                .Select(x => x.PacketCount).FirstOrDefault();
            if (packetsCount >= PacketsNeeded)
            {
                return true;
            }

            return false;
        }
    }
    public override string LanguageKey => "Vehicle.Sixth";
    public override string DescriptionLanguageKey => "Vehicle.SixthDescription";
    public override string Name => "Triforce";

    /// <summary>
    /// Each access creates a new settings object.
    /// </summary>
    public override BaseCarSettings CarSettings => new TriforceOneSettings();

    public override string Path => "Vehicles/TriforceOneColored";

    public override float MinRpm => 0.65f;

    public override float MaxRpm => 0.85f;
    public override Enums.Vehicle GetID()
    {
        return Enums.Vehicle.Sixth;
    }
}
