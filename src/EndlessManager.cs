using UnityEngine;

/// <summary>
/// Holds the level's two ad-reward booster boxes: they take part in a run only after the player has
/// watched the box-reward ad, and Boosterbox destroys both once their rewards are given.
/// </summary>
public class EndlessManager : MonoBehaviour
{
    public static EndlessManager instance;

    public GameObject GO;
    public GameObject GO1;

    void Awake()
    {
        instance = this;
        GO.SetActive(GameManager.BoxRewardAdWatchedGiveBoosters);
        GO1.SetActive(GameManager.BoxRewardAdWatchedGiveBoosters);
    }
}
