using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The car customisation catalogues, and their use: the chosen colour, sticker and hubcaps of the
/// vehicle (GameManager.Selected*Index) go on the player's car and on the model in the vehicle info
/// panel. A choice of -1 means random: in the menu the preview loops through the owned parts, and a
/// run keeps the last one shown.
/// </summary>
public class CustomizationManager : MonoBehaviour
{
    public static CustomizationManager instance;

    public List<Color32> MyColors = new List<Color32>();
    public List<Sprite> Stickers = new List<Sprite>();
    public List<Sprite> HubCaps = new List<Sprite>();

    // Seconds each part is shown while a random choice loops.
    public float LoopDelay = 0.5f;

    void Awake()
    {
        instance = this;
        BellariaUtils.InitWhenReady();
    }

    public void HandleAllCustomizations()
    {
        HandleColors();
        HandleStickers();
        HandleHubcaps();

        VehicleInfoPanelScript panel = FindObjectOfType<VehicleInfoPanelScript>();
        if (panel != null && panel.Special != null)
        {
            panel.Special.color = MyColors[GameManager.SelectedSpecialIndex];
        }
    }

    public void HandleColors()
    {
        StopCoroutine("LoopList");
        if (GameManager.SelectedColorIndex == -1)
            StartCoroutine("LoopList");
        else
            SetColor(MyColors[GameManager.SelectedColorIndex]);
    }

    public void HandleStickers()
    {
        StopCoroutine("LoopStickerList");
        if (GameManager.SelectedStickerIndex == -1)
            StartCoroutine("LoopStickerList");
        else
            SetSticker(Stickers[GameManager.SelectedStickerIndex]);
    }

    public void HandleHubcaps()
    {
        StopCoroutine("LoopHubcapList");
        if (GameManager.SelectedHubcapIndex == -1)
            StartCoroutine("LoopHubcapList");
        else
            SetHubcap(HubCaps[GameManager.SelectedHubcapIndex]);
    }

    IEnumerator LoopList()
    {
        do
        {
            GameManager.RandomizedColor = MyColors[PlayerProgression.GetRandomColor()];
            SetColor(GameManager.RandomizedColor);
            yield return new WaitForSeconds(LoopDelay);
        } while (GameManager.currentUIState != Enums.UIState.Game);
    }

    IEnumerator LoopStickerList()
    {
        do
        {
            SetSticker(Stickers[PlayerProgression.GetRandomSticker()]);
            yield return new WaitForSeconds(LoopDelay);
        } while (GameManager.currentUIState != Enums.UIState.Game);
    }

    IEnumerator LoopHubcapList()
    {
        do
        {
            SetHubcap(HubCaps[PlayerProgression.GetRandomHubcap()]);
            yield return new WaitForSeconds(LoopDelay);
        } while (GameManager.currentUIState != Enums.UIState.Game);
    }

    /// <summary>
    /// A rival car gets a random colour and hubcap of the whole catalogue on its parts tagged
    /// ColorablePart, AiHubcapRear and AiHubcapFront.
    /// </summary>
    public void HandleNpcCustomization(GameObject npc)
    {
        Color32 color = MyColors[Random.Range(0, MyColors.Count)];
        Sprite hubcap = HubCaps[Random.Range(0, HubCaps.Count)];
        foreach (SpriteRenderer sprite in npc.GetComponentsInChildren<SpriteRenderer>())
        {
            if (sprite.CompareTag("ColorablePart"))
                sprite.color = color;
            else if (sprite.CompareTag("AiHubcapRear") || sprite.CompareTag("AiHubcapFront"))
                sprite.sprite = hubcap;
        }
    }

    /// <summary>
    /// The car's colour is on the first child of each breakable part (CarPartsBreaker's coloured
    /// sprite).
    /// </summary>
    void SetColor(Color32 color)
    {
        GameObject car = GameObject.FindGameObjectWithTag("Car Container");
        if (car != null)
        {
            foreach (CarPartsBreaker part in car.GetComponentsInChildren<CarPartsBreaker>())
            {
                if (part.transform.childCount > 0)
                    part.transform.GetChild(0).GetComponent<SpriteRenderer>().color = color;
            }
        }
        VehicleInfoPanelScript panel = FindObjectOfType<VehicleInfoPanelScript>();
        if (panel != null && panel.VehicleColorImage != null)
            panel.VehicleColorImage.color = color;
    }

    void SetSticker(Sprite sticker)
    {
        GameObject spot = GameObject.FindGameObjectWithTag("StickerSpot");
        if (spot != null)
            spot.GetComponent<SpriteRenderer>().sprite = sticker;
        VehicleInfoPanelScript panel = FindObjectOfType<VehicleInfoPanelScript>();
        if (panel != null && panel.Sticker != null)
            panel.Sticker.sprite = sticker;
    }

    /// <summary>
    /// The hubcap is the first child of each tire (TireBreaker throws it off from there).
    /// </summary>
    void SetHubcap(Sprite hubcap)
    {
        GameObject car = GameObject.FindGameObjectWithTag("Car Container");
        if (car != null)
        {
            foreach (Tire tire in car.GetComponentsInChildren<Tire>())
            {
                if (tire.transform.childCount > 0)
                    tire.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = hubcap;
            }
        }
        VehicleInfoPanelScript panel = FindObjectOfType<VehicleInfoPanelScript>();
        if (panel != null)
        {
            foreach (Image image in panel.HubcapImage)
            {
                if (image != null)
                    image.sprite = hubcap;
            }
        }
    }
}
