using System;
using System.Collections;
using Bellaria.IAP;
using UnityEngine;

/// <summary>
/// The time away between launches. GameManager stores each launch's time in PlayerPrefs
/// "sysString" right after Init; a player back after a day or more gets the comeback chest.
/// </summary>
public class TimeManager : MonoBehaviour
{
    public static TimeManager instance;

    public const double COMEBACK_HOURS = 24;

    /// <summary>
    /// Set while the boxes of a comeback chest are opened, so that opening them does not restart
    /// the box timer; cleared with the last box.
    /// </summary>
    public bool ComebackChestResetTimer;

    void Awake()
    {
        instance = this;
    }

    public void Init()
    {
        string lastLaunch = PlayerPrefs.GetString("sysString", string.Empty);
        if (lastLaunch != string.Empty
            && (DateTime.Now - DateTime.FromBinary(long.Parse(lastLaunch))).TotalHours >= COMEBACK_HOURS
            && BellariaUtils.IsThereAnyThingLeftToUnlock())
        {
            ComebackChestResetTimer = true;
            StartCoroutine(GiveComebackChest());
        }
    }

    /// <summary>
    /// Waits one frame, so that the menu has started, then gives the five boxes and opens them.
    /// </summary>
    IEnumerator GiveComebackChest()
    {
        yield return null;
        FindObjectOfType<Purchaser>().ClaimComeBackChest();
    }
}
