/// <summary>
/// Keeps the owned flag of one indexed part, loaded from saved data.
/// </summary>
public class SpecialPart 
{
    public void Load(SerializableSpecialPart specialPart)
    {
        Owned = specialPart.Owned;
    }

    public int Index { get; set; }
    public bool Owned { get; set; }
}
