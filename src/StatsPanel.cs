/*
 * Each time the statistics panel is enabled, its texts are refilled from the saved progression
 * stats: distances and the jump record with two decimals, flips and boxes as whole numbers, play
 * time as a casual clock string.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Displays stats in statistics panel
/// </summary>
public class StatsPanel : MonoBehaviour
{
    /// <summary>
    /// Stats texts
    /// </summary>
    public Text DistanceDrivenText, 
                DistanceJumpedText, 
                FlipsText, 
                OpenedBoxesText, 
                LongestJumpText, 
                TotalPlayTimeText, 
                UnlockedContentText;

    /// <summary>
    /// Statistics that are saved on progressit.
    /// </summary>
    void OnEnable ()
    {
        DistanceDrivenText.text = PlayerProgression.Statsit.MetersTravelled.ToString("n2");
        DistanceJumpedText.text = PlayerProgression.Statsit.MetersJumped.ToString("n2");
        FlipsText.text = PlayerProgression.Statsit.Flips.ToString();
        OpenedBoxesText.text = PlayerProgression.Statsit.OpenedPackets.ToString();
        LongestJumpText.text = PlayerProgression.LongJumpRecord.ToString("n2");
        TotalPlayTimeText.text = BellariaUtils.GetClockFormat(PlayerProgression.Statsit.OverallGametime, Enums.ClockFormat.Casual);
        // Owned items plus owned customization items, divided by the totals of both, as a
        // percentage with one decimal; e.g. 30 of 120 gives "25.0 %". Float casts avoid integer
        // division, and a zero total gives NaN.
        UnlockedContentText.text = (((float)(PlayerProgression.Statsit.OwnedTotalCount + PlayerProgression.Statsit.OwnedCustomizationItems) / (float)(PlayerProgression.Statsit.TotalTotalCount + PlayerProgression.Statsit.TotalCustomizationItems)) * 100f).ToString("n1") + " %";
    }
	
}
