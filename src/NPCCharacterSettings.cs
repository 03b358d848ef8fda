/*
 * Gives an NPC a random look at start: Change picks one random index per sprite group from the
 * shared CharacterSettings arrays, and each setter applies it to the matching body-part renderers.
 * Paired parts such as both hands, legs, shoes and gloves always receive the same sprite.
 */
using UnityEngine;

public class NPCCharacterSettings : MonoBehaviour
{

    public Transform body;
    public Transform handBack;
    public Transform handFront;
    public Transform legBack;
    public Transform legFront;
    public Transform hair;
    public Transform clothes;
    public Transform gloveBack;
    public Transform gloveFront;
    public Transform shoeBack;
    public Transform shoeFront;

    public Transform hat;
    public Transform faceDecorations;

    void Start()
    {
        Change();
    }

    /// <summary>
    /// Public so the look can be rerolled after start; every call replaces all five sprite groups.
    /// </summary>
    public void Change()
    {
        // Random.Range with ints excludes the maximum, so each index is valid for the array it is
        // measured on; SetBody and SetClothes reuse that index on the Hand, Leg, Shoe and Gloves
        // arrays, which therefore need at least as many entries.
        SetBody(Random.Range(0, CharacterSettings.instance.BodySprites.Length));
        SetFace(Random.Range(0, CharacterSettings.instance.DecorationSprites.Length));
        SetHair(Random.Range(0, CharacterSettings.instance.HairSprites.Length));
        SetClothes(Random.Range(0, CharacterSettings.instance.ClothesSprites.Length));
        SetHat(Random.Range(0, CharacterSettings.instance.HatSprites.Length));
    }

    private void SetBody(int index)
    {
        body.GetComponent<SpriteRenderer>().sprite = CharacterSettings.instance.BodySprites[index];
        handBack.GetComponent<SpriteRenderer>().sprite = CharacterSettings.instance.HandSprites[index];
        handFront.GetComponent<SpriteRenderer>().sprite = CharacterSettings.instance.HandSprites[index];
        legBack.GetComponent<SpriteRenderer>().sprite = CharacterSettings.instance.LegSprites[index];
        legFront.GetComponent<SpriteRenderer>().sprite = CharacterSettings.instance.LegSprites[index];
    }

    private void SetFace(int index)
    {
        faceDecorations.GetComponent<SpriteRenderer>().sprite =
            CharacterSettings.instance.DecorationSprites[index];
    }

    private void SetHair(int index)
    {
        hair.GetComponent<SpriteRenderer>().sprite = CharacterSettings.instance.HairSprites[index];
    }

    private void SetClothes(int index)
    {
        // The clothes index also chooses the shoes and gloves, keeping an outfit's pieces matched.
        clothes.GetComponent<SpriteRenderer>().sprite = CharacterSettings.instance.ClothesSprites[index];
        shoeFront.GetComponent<SpriteRenderer>().sprite = CharacterSettings.instance.ShoeSprites[index];
        shoeBack.GetComponent<SpriteRenderer>().sprite = CharacterSettings.instance.ShoeSprites[index];
        gloveFront.GetComponent<SpriteRenderer>().sprite = CharacterSettings.instance.GlovesSprites[index];
        gloveBack.GetComponent<SpriteRenderer>().sprite = CharacterSettings.instance.GlovesSprites[index];

    }

    private void SetHat(int index)
    {
        hat.GetComponent<SpriteRenderer>().sprite = CharacterSettings.instance.HatSprites[index];
    }

}
