/// <summary>
/// Holds one indexed part's owned flag, which Load copies from its saved form.
/// </summary>
public class HubcapPart 
{
    public void Load(SerializableHubcapPart hubcapPart)
    {
        Owned = hubcapPart.Owned;
    }

    public int Index { get; set; }
    public bool Owned { get; set; }
}
