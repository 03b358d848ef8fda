/// <summary>
/// Keeps one indexed part's owned flag, copied from its saved record.
/// </summary>
public class StickerPart
{
    public void Load(SerializableStickerPart stickerPart)
    {
        Owned = stickerPart.Owned;
    }

    public int Index { get; set; }
    public bool Owned { get; set; }
}
