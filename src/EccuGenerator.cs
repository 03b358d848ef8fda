using UnityEngine;

/// <summary>
/// The level's pickup settings: spawn distances (the boxes multiply them by 10), random offsets and
/// the toolbox repair value.
/// </summary>
public class EccuGenerator : MonoBehaviour
{
    public static EccuGenerator instance;

    public float FirstGiftBoxSpawnDistance = 5f;
    public float GiftBoxSpawnDistance = 25f;
    public float BoosterBoxSpawnDistance = 30f;
    public float BoxRandomMaxYAddedSpawning = 10f;
    public float ToolSpawnDistance = 40f;
    public float ToolRandomXAddedSpawning = 50f;
    public float MedkitSpawnDistance = 60f;
    public float MedkitRandomXAddedSpawning = 100f;
    public int ToolFixValue = 30;

    void Awake()
    {
        instance = this;
    }
}
