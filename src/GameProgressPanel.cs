using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows how much of each kind of content is owned, as "owned / total". The box being opened
/// updates progression after it asks for an update, so the texts are refreshed at the end of the
/// frame.
/// </summary>
public class GameProgressPanel : MonoBehaviour
{
    public static GameProgressPanel instance;

    public Text VehiclesProgressText, EpisodesProgressText, CharacterProgressText, CustomizationProgressText;

    bool vehicles, episodes, character, customization;

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        vehicles = episodes = character = customization = true;
    }

    public void UpdateVehiclesProgress() { vehicles = true; }
    public void UpdateEpisodesProgress() { episodes = true; }
    public void UpdateCharacterProgress() { character = true; }
    public void UpdateCustomizationProgress() { customization = true; }

    void LateUpdate()
    {
        if (!(vehicles || episodes || character || customization) || !PlayerProgression.Initialized)
            return;

        BellariaUtils.HowManyItemsThereAreLeftToUnlock();
        Stats s = PlayerProgression.Statsit;
        if (vehicles)
            VehiclesProgressText.text = s.OwnedVehiclesPartsCount + " / " + s.TotalVehiclesPartsCount;
        if (episodes)
            EpisodesProgressText.text = s.OwnedEpisodesPartsCount + " / " + s.TotalEpisodesPartsCount;
        if (character)
            CharacterProgressText.text = s.OwnedCharacterPartsCount + " / " + s.TotalCharacterPartsCount;
        if (customization)
            CustomizationProgressText.text = s.OwnedCustomizationItems + " / " + s.TotalCustomizationItems;
        vehicles = episodes = character = customization = false;
    }
}
