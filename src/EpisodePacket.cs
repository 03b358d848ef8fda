/// <summary>
/// Names the episode whose packet count rises when the packet is applied.
/// </summary>
public class EpisodePacket : Packet
{
    public override Enums.PacketType PacketType
    {
        get { return Enums.PacketType.Episode; }
    }

    public Enums.Episode EpisodeCode { get; set; }
}
