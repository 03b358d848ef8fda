/*
 * Fourth vehicle, unlocked by purchase or once PacketManager.UpdateProgression has counted thirty
 * key packets for Enums.Vehicle.Fourth. Until then it can be drawn for key packets but not for
 * upgrades. It provides its prefab name, resource path, a new settings object per read and its rpm
 * range.
 */
using System.Linq;
using UnityEngine;

public class RallycarOneCar : Vehicle
{
    public override int PacketsNeeded
    {
        get { return 30; }
    }

    public override string PrefabName { get { return "RallyCarOne"; } }

    public override bool Available
    {
        get
        {
            if (Bought)
            {
                return true;
            }
            // The count comes from the progression entry with this ID and is 0 when there is none.
            // 29 keys leave the car locked; the thirtieth unlocks it.
            var packetCount = PlayerProgression.Vehicles.Where(x => x.GetID() == Enums.Vehicle.Fourth).Select(x => x.PacketCount).FirstOrDefault();
            if (packetCount >= PacketsNeeded)
            {
                return true;
            }
            return false;
        }
    }

    public override string LanguageKey { get { return "Vehicle.First"; } }

    public override string Name { get { return "Rally Car"; } }

    public override string DescriptionLanguageKey { get { return "Vehicle.FirstDescription"; } }

    public override BaseCarSettings CarSettings { get { return new RallycarOneSettings(); } }

    public override string Path
    {
        get { return "Vehicles/RallyCarOneColored"; }
    }

    public override float MinRpm
    {
        get { return 0.25f; }
    }
    public override float MaxRpm
    {
        get { return 0.55f; }
    }

    public override Enums.Vehicle GetID ()
    {
        return Enums.Vehicle.Fourth;
    }
}
