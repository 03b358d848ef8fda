using System.Collections.Generic;
using Bellaria.IAP;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Custom component for the vehicle info panel object.
/// Has information for the vehicle and appearance.
/// </summary>
public class VehicleInfoPanelScript : MonoBehaviour
{
    /// <summary>
    /// Point in space for the vehicle to be.
    /// </summary>
    public GameObject VehiclePoint;

    /// <summary>
    /// The current vehicle prefab.
    /// </summary>
    public GameObject Vehicle;

    /// <summary>
    /// The vehicle prefabs.
    /// </summary>
    public List<GameObject> VehiclePrefabs = new List<GameObject>();

    /// <summary>
    /// This is the current index for which prefab is being used.
    /// </summary>
    public int InstantiatedIndex;

    /// <summary>
    /// Panel when the vehicle is locked and needs to be purchased in some way.
    /// </summary>
    public RectTransform UnlockPanel;

    /// <summary>
    /// Bu button.
    /// </summary>
    public Button BuyButton; // bu button

    /// <summary>
    /// Bu button text.
    /// </summary>
    public Text BuyVehicleText; // bu button text

    /// <summary>
    /// Status bars on screen for speed, resistance, toughness, and traction.
    /// </summary>
    public RectTransform progressBarSpeed,
        progressBarAddSpeed,
        progressBarResistance,
        progressBarAddResistance,
        progressBarToughness,
        progressBarAddToughness,
        progressBarTraction,
        progressBarAddTraction;

    /// <summary>
    /// Divisor that turns a stat into a bar width. For example, a toughness of 1.9 gives 1900 / 38
    /// = 50 units.
    /// </summary>
    protected const float PROGRESS_BAR_SIZE = 38f;

    private Vehicle vehicleData;
    private Car.CarSettings carSettings;
    private BaseCarSettings car;

    /// <summary>
    /// Values on screen can be calculated or set here.
    /// </summary>
    private float maxSpeed,
        airResistance,
        toughness,
        traction;

    /// <summary>
    /// The purchaser of the vehicle in this case.
    /// </summary>
    private Purchaser purchaser;

    /// <summary>
    /// Color changeable image over the vehicle's body.
    /// </summary>
    public Image VehicleImage;

    /// <summary>
    /// Color changeable image over the vehicle's body.
    /// </summary>
    public Image VehicleColorImage;

    /// <summary>
    /// Color changeable image over the vehicle's hubcaps.
    /// </summary>
    public Image[] HubcapImage;

    /// <summary>
    /// Image over the vehicle that is a separate sticker.
    /// </summary>
    public Image Sticker;

    /// <summary>
    /// Special image that can be put somewhere on the vehicle.
    /// </summary>
    public Image Special;

    /// <summary>
    /// Shows the selected vehicle's price: the car products start from the second vehicle, so
    /// the list must not be empty.
    /// </summary>
    public void ChangePricesCar(List<string> prices)
    {
        BuyVehicleText.text = prices[Mathf.Clamp(GameManager.SelectedVehicleIndex - 1, 0, prices.Count - 1)].ToString();
    }

    /// <summary>
    /// Shows the first prefab as soon as the panel wakes up. Refresh later replaces it with the
    /// selected vehicle.
    /// </summary>
    void Awake()
    {
        purchaser = FindObjectOfType<Purchaser>();

        Vehicle = Instantiate(VehiclePrefabs[0]);
        Vehicle.transform.SetParent(VehiclePoint.transform);
        Vehicle.transform.localPosition = new Vector3(0f, 0f, 0f);
        Vehicle.transform.localScale = new Vector3(1f, 1f, 1f);

        // The prefab must have children with these exact names carrying Image components, and
        // HubcapImage must hold at least two slots.
        HubcapImage[0] = Vehicle.transform.FindChild("Hubcap Rear").GetComponent<Image>();
        HubcapImage[1] = Vehicle.transform.FindChild("Hubcap Front").GetComponent<Image>();

        VehicleColorImage = Vehicle.transform.FindChild("Color").GetComponent<Image>();
        Special = Vehicle.transform.FindChild("Details").GetComponent<Image>();
        Sticker = Vehicle.transform.FindChild("Sticker").GetComponent<Image>();
    }

    public void Refresh(int vehicle)
    {
        // Destroy takes effect at the end of the frame, so the old model and the new one from
        // InitVehicle briefly coexist.
        Destroy(Vehicle);

        if (GameManager.IAPs)
        {
            purchaser.GetFormattedPricesForCars();
        }

        // The parameter selects the progression data and the secondary index. The model and the
        // stats come from the current selection instead.
        vehicleData = PlayerProgression.Vehicles[vehicle];

        carSettings = default(Car.CarSettings);
        car = GameInfo.SelectedVehicle.CarSettings;
        // Fills carSettings from the selected vehicle. It must run before the stat values below
        // read it.
        car.GetSettings(ref carSettings, GameInfo.SelectedVehicle);

        InitVehicle();

        // Scales each stat into a comparable width range. For example, an airResistanceMultiplier
        // of 1.2 gives (2 - 1.2) * 1000 = 800, so lower drag shows a longer bar.
        maxSpeed = carSettings.maxSpeed * 0.5f;
        airResistance = (2f - car.airResistanceMultiplier) * 1000f;
        traction = carSettings.tire * 5000f;
        toughness = car.toughnessForUI * 1000f;

        if (vehicleData.Available)
        {
            UnlockPanel.gameObject.SetActive(false);
        }
        else
        {
            UnlockPanel.gameObject.SetActive(true);
        }

        // Bars are sized only after all four stat values have been computed above.
        UpdateStatus();

        GameManager.instance.SecondaryVehicleIndex = vehicle;
        CustomizationManager.instance.HandleAllCustomizations();
    }

    public void UpdateStatus()
    {
        progressBarSpeed.sizeDelta = new Vector2(maxSpeed / PROGRESS_BAR_SIZE, progressBarAddSpeed.rect.height);
        progressBarResistance.sizeDelta = new Vector2(airResistance / PROGRESS_BAR_SIZE, progressBarAddResistance.rect.height);
        progressBarToughness.sizeDelta = new Vector2(toughness / PROGRESS_BAR_SIZE, progressBarAddToughness.rect.height);
        // Level / 10 uses integer division when Level is an int, so the extra width grows by one
        // unit for every ten levels.
        progressBarAddToughness.sizeDelta = new Vector2((toughness / PROGRESS_BAR_SIZE) + (vehicleData.Level) / 10, progressBarAddToughness.rect.height);
        progressBarTraction.sizeDelta = new Vector2(traction / PROGRESS_BAR_SIZE, progressBarAddTraction.rect.height);
    }

    /// <summary>
    /// Buys the IAP car in question.
    /// </summary>
    public void BuyCar()
    {
        purchaser.BuyCar(GameManager.SelectedVehicleIndex);
    }

    public void InitVehicle()
    {
        // The prefab list must be indexed in the same order as GameManager.SelectedVehicleIndex.
        Vehicle = Instantiate(VehiclePrefabs[GameManager.SelectedVehicleIndex]);
        Vehicle.transform.SetParent(VehiclePoint.transform);
        Vehicle.transform.localPosition = new Vector3(0f, 0f, 0f);
        Vehicle.transform.localScale = new Vector3(1f, 1f, 1f);

        HubcapImage[0] = Vehicle.transform.FindChild("Hubcap Rear").GetComponent<Image>();
        HubcapImage[1] = Vehicle.transform.FindChild("Hubcap Front").GetComponent<Image>();

        VehicleColorImage = Vehicle.transform.FindChild("Color").GetComponent<Image>();
        Special = Vehicle.transform.FindChild("Details").GetComponent<Image>();
        Sticker = Vehicle.transform.FindChild("Sticker").GetComponent<Image>();
    }
}
