/*
 * Third vehicle, unlocked either by buying it or after twenty key packets for Enums.Vehicle.Third,
 * which PacketManager.UpdateProgression counts. While locked, it is offered only through key
 * packets; once available, it is offered only through upgrades. It supplies prefab, resource path,
 * fresh settings per read and rpm range.
 */
using System.Linq;
using UnityEngine;

public class SportscarOneCar : Vehicle
{
    public override int PacketsNeeded
    {
        get { return 20; }
    }

    public override string PrefabName {
        get {
            return "SportscarOne";
        } }

    public override bool Available {
        get
        {
            if (Bought)
            {
                return true;
            }
            // The count is taken from the progression entry with this ID, or defaults to 0 when
            // none matches. Example: 19 keys keep the car locked, and the twentieth makes it
            // available.
            var packetCount = PlayerProgression.Vehicles.Where(x => x.GetID() == Enums.Vehicle.Third).Select(x => x.PacketCount).FirstOrDefault();
            if (packetCount >= PacketsNeeded)
            {
                return true;
            }
            return false;
        }
    }

    public override string LanguageKey { get { return "Vehicle.First"; } }

    public override string DescriptionLanguageKey { get { return "Vehicle.FirstDescription"; } }

    public override string Name
    {
        get { return "Thunder"; }
    }

    public override BaseCarSettings CarSettings { get { return new SportscarOneSettings(); } }

    public override string Path
    {
        get { return "Vehicles/SportsCarOneColored"; }
    }

    public override float MinRpm
    {
        get { return 0.65f; } 
    }
    public override float MaxRpm
    {
        get { return 0.85f; }
    }

    public override Enums.Vehicle GetID ()
    {
        return Enums.Vehicle.Third;
    }
}
