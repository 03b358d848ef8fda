/// <summary>
/// Color part record; Load restores only Owned, leaving Index unchanged.
/// </summary>
public class ColorPart
{
    public int Index { get; set; }

    public bool Owned { get; set; }

    public void Load(SerializableColorPart colorPart)
    {
        Owned = colorPart.Owned;
    }
}
