/*
 * Starting vehicle, mapped to Enums.Vehicle.First, which is always available and needs no packets.
 * Because of that, PacketManager never picks it for a key packet, but it can pick it for upgrades
 * while its level is below 98. It supplies its prefab, resource path, settings and rpm range.
 */
using UnityEngine;

public class InterceptorOneCar : Vehicle
{
    public override int PacketsNeeded
    {
        get { return 0; }
    }

    public override string PrefabName { get { return "InterceptorOne"; } }

    public override bool Available { get { return true; } }

    public override string LanguageKey { get { return "Vehicle.First"; } }

    public override string DescriptionLanguageKey { get { return "Vehicle.FirstDescription"; } }

    /// <summary>
    /// A new settings object is built on every read.
    /// </summary>
    public override BaseCarSettings CarSettings { get { return new InterceptorOneSettings(); } }

    public override string Name { get { return "Interceptor"; } }

    public override string Path
    {
        get { return "Vehicles/InterceptorOneColored"; }
    }
    public override float MinRpm
    {
        get { return 0.15f; }
    }
    public override float MaxRpm
    {
        get { return 0.35f; }
    }

    public override Enums.Vehicle GetID ()
    {
        return Enums.Vehicle.First;
    }
}
