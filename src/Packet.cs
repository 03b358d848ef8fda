/// <summary>
/// Base for every packet; each subclass reports its own fixed packet kind.
/// </summary>
public abstract class Packet
{
    public abstract Enums.PacketType PacketType { get; }
}
