/// <summary>
/// Tags customization items by kind: each concrete packet returns a fixed CustomizationPacketType
/// from its override and carries its own Index, so callers can check the packet type first and then
/// cast to the matching subclass to read that index.
/// </summary>
public abstract class CustomizationPacket
{
    public abstract Enums.CustomizationPacketType CustomizationPacketType { get; }
}

public class ColorPacket : CustomizationPacket
{
    public override Enums.CustomizationPacketType CustomizationPacketType
    {
        get { return Enums.CustomizationPacketType.Color; }
    }

    public int Index { get; set; }
}

public class StickerPacket : CustomizationPacket
{
    public override Enums.CustomizationPacketType CustomizationPacketType
    {
        get { return Enums.CustomizationPacketType.Sticker; }
    }

    public int Index { get; set; }
}

public class HubcapPacket : CustomizationPacket
{
    public override Enums.CustomizationPacketType CustomizationPacketType
    {
        get { return Enums.CustomizationPacketType.Hubcap; }
    }

    public int Index { get; set; }
}
