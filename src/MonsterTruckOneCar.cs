/*
 * Second vehicle, unlocked either by buying it or by collecting ten key packets, each added by
 * PacketManager.UpdateProgression. It supplies the prefab, resource path, a new settings object
 * per read and the rpm range for Enums.Vehicle.Second.
 */
using System.Linq;
using UnityEngine;

public class MonsterTruckOneCar : Vehicle
{
    public override int PacketsNeeded
    {
        get { return 10; }
    }

    public override string PrefabName { get { return "MonsterTruckOneCar"; } }

    public override bool Available
    {
        get
        {
            if (Bought)
            {
                return true;
            }
            // The count is read from the progression entry with this car's ID, and it falls back
            // to 0 when there is no such entry. Example: after 9 keys, 9 >= 10 is false; the tenth
            // key makes it true.
            var packetCount = PlayerProgression.Vehicles.Where(x => x.GetID() == Enums.Vehicle.Second).Select(x => x.PacketCount).FirstOrDefault();
            if (packetCount >= PacketsNeeded)
            {
                return true;
            }
            return false;
        }
    }

    public override string LanguageKey { get { return "Vehicle.First"; } }

    public override string Name { get { return "Monster Truck"; } }

    public override string DescriptionLanguageKey { get { return "Vehicle.FirstDescription"; } }

    public override BaseCarSettings CarSettings { get { return new MonsterTruckOneSettings(); } }

    public override string Path
    {
        get { return "Vehicles/MonstertruckOneColored"; }
    }
    public override float MinRpm
    {
        get { return 0.05f; }
    }
    public override float MaxRpm
    {
        get { return 0.15f; }
    }

    public override Enums.Vehicle GetID ()
    {
        return Enums.Vehicle.Second;
    }
}
