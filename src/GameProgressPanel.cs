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

    // The counts are all recomputed at once, so any update refreshes every text.
    bool dirty;

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        dirty = true;
    }

    public void UpdateVehiclesProgress() { dirty = true; }
    public void UpdateEpisodesProgress() { dirty = true; }
    public void UpdateCharacterProgress() { dirty = true; }
    public void UpdateCustomizationProgress() { dirty = true; }

    void LateUpdate()
    {
        if (!dirty || !PlayerProgression.Initialized)
            return;

        BellariaUtils.HowManyItemsThereAreLeftToUnlock();
        Stats s = PlayerProgression.Statsit;
        VehiclesProgressText.text = s.OwnedVehiclesPartsCount + " / " + s.TotalVehiclesPartsCount;
        EpisodesProgressText.text = s.OwnedEpisodesPartsCount + " / " + s.TotalEpisodesPartsCount;
        CharacterProgressText.text = s.OwnedCharacterPartsCount + " / " + s.TotalCharacterPartsCount;
        CustomizationProgressText.text = s.OwnedCustomizationItems + " / " + s.TotalCustomizationItems;
        dirty = false;
    }
}
