using System.Linq;
using UnityEngine;

/// <summary>
/// The player character's look: the sprite catalogues of every part (NPCs draw from them too), the
/// chosen owned part of each type (kept in PlayerPrefs) and the camera that shows the character in
/// the menu and in the character settings.
/// </summary>
public class CharacterSettings : MonoBehaviour
{
    public static CharacterSettings instance;

    const string RANDOMIZER_ON = "CHARACTER_RANDOMIZER_ON";
    const string SELECTED_PART = "SELECTED_CHARACTER_";

    // Hands and legs go with the body index; shoes and gloves with the clothes index.
    public Sprite[] BodySprites, HandSprites, LegSprites, DecorationSprites, HairSprites, ClothesSprites, ShoeSprites, GlovesSprites, HatSprites;

    public SpriteRenderer body, handBack, handFront, legBack, legFront, hair, clothes, gloveBack, gloveFront, shoeBack, shoeFront, hat, faceDecorations;

    public Camera camera;
    public float MenuCameraSize = 5f, SettingsCameraSize = 2.5f;
    public Vector3 MenuCameraPosition = new Vector3(0f, 0f, -10f), SettingsCameraPosition = new Vector3(0f, 1f, -10f);

    /// <summary>
    /// When on, every run starts with a random look of owned parts.
    /// </summary>
    public static bool IsRandomizerOn
    {
        get { return PlayerPrefs.GetInt(RANDOMIZER_ON, 0) == 1; }
        set { PlayerPrefs.SetInt(RANDOMIZER_ON, value ? 1 : 0); }
    }

    void Awake()
    {
        instance = this;
        BellariaUtils.InitWhenReady();
    }

    void Start()
    {
        SetBody(Selected(Enums.CharacterPartType.Body));
        SetFace(Selected(Enums.CharacterPartType.Face));
        SetHair(Selected(Enums.CharacterPartType.Hair));
        SetClothes(Selected(Enums.CharacterPartType.Clothes));
        SetHat(Selected(Enums.CharacterPartType.Hat));
    }

    public void ChangeBody(int direction) { SetBody(Next(Enums.CharacterPartType.Body, direction)); }
    public void ChangeFace(int direction) { SetFace(Next(Enums.CharacterPartType.Face, direction)); }
    public void ChangeHair(int direction) { SetHair(Next(Enums.CharacterPartType.Hair, direction)); }
    public void ChangeClothes(int direction) { SetClothes(Next(Enums.CharacterPartType.Clothes, direction)); }
    public void ChangeHat(int direction) { SetHat(Next(Enums.CharacterPartType.Hat, direction)); }

    /// <summary>
    /// Menu and Settings frame the character; a run turns the camera off and, with the randomizer
    /// on, dresses the character at random.
    /// </summary>
    public void changeCameraSettings(Enums.UIState state)
    {
        switch (state)
        {
            case Enums.UIState.Game:
                camera.enabled = false;
                if (IsRandomizerOn)
                {
                    SetBody(RandomOwned(Enums.CharacterPartType.Body));
                    SetFace(RandomOwned(Enums.CharacterPartType.Face));
                    SetHair(RandomOwned(Enums.CharacterPartType.Hair));
                    SetClothes(RandomOwned(Enums.CharacterPartType.Clothes));
                    SetHat(RandomOwned(Enums.CharacterPartType.Hat));
                }
                break;
            case Enums.UIState.Settings:
                camera.orthographicSize = SettingsCameraSize;
                camera.transform.localPosition = SettingsCameraPosition;
                break;
            default:
                camera.orthographicSize = MenuCameraSize;
                camera.transform.localPosition = MenuCameraPosition;
                break;
        }
    }

    public void enableCamera(bool enable)
    {
        camera.enabled = enable;
    }

    int Selected(Enums.CharacterPartType type)
    {
        return PlayerPrefs.GetInt(SELECTED_PART + type.ToString().ToUpper(), 0);
    }

    int[] Owned(Enums.CharacterPartType type)
    {
        return PlayerProgression.CharacterParts.Where(x => x.CharacterPartType == type && x.Owned).Select(x => x.Index).ToArray();
    }

    /// <summary>
    /// The next or previous owned part of the type, wrapping around; it is stored as the choice.
    /// E.g. owned 0, 2 and 5 with 5 chosen: +1 gives 0, -1 gives 2.
    /// </summary>
    int Next(Enums.CharacterPartType type, int direction)
    {
        int[] owned = Owned(type);
        int position = System.Array.IndexOf(owned, Selected(type));
        int index = owned[((position + direction) % owned.Length + owned.Length) % owned.Length];
        PlayerPrefs.SetInt(SELECTED_PART + type.ToString().ToUpper(), index);
        PlayerProgression.Statsit.CustomizedCharacter = true;
        return index;
    }

    int RandomOwned(Enums.CharacterPartType type)
    {
        int[] owned = Owned(type);
        return owned[Random.Range(0, owned.Length)];
    }

    void SetBody(int index)
    {
        body.sprite = BodySprites[index];
        handBack.sprite = handFront.sprite = HandSprites[index];
        legBack.sprite = legFront.sprite = LegSprites[index];
    }

    void SetFace(int index)
    {
        faceDecorations.sprite = DecorationSprites[index];
    }

    void SetHair(int index)
    {
        hair.sprite = HairSprites[index];
    }

    void SetClothes(int index)
    {
        clothes.sprite = ClothesSprites[index];
        shoeBack.sprite = shoeFront.sprite = ShoeSprites[index];
        gloveBack.sprite = gloveFront.sprite = GlovesSprites[index];
    }

    void SetHat(int index)
    {
        hat.sprite = HatSprites[index];
    }
}
