/// <summary>
/// Character part record whose Load restores only the Owned flag from serialized data.
/// </summary>
public class CharacterPart
{
    public int Index { get; set; }

    public Enums.CharacterPartType CharacterPartType { get; set; }

    public bool Owned { get; set; }

    public void Load(SerializableCharacterPart characterPart)
    {
        Owned = characterPart.Owned;
    }
}
