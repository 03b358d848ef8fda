/*
 * A select button bound to one vehicle's progression record, chosen in Awake by VehicleCode with
 * the first record as fallback. While the button is enabled it listens for that record's stats
 * updates and redraws itself through Refresh. Its lock state follows the record's availability.
 * When unlocked, the progress bar shows the level out of 99; when locked, it shows packets
 * collected out of packets needed.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
using Bellaria.Localization;

// this script is placed on the button which is located in the vehicle panel
public class VehicleButton : SelectButton
{
    public Enums.Vehicle VehicleCode;

    private Vehicle vehicleData;

    public override bool IsLocked
    {
        get
        {
            // A missing record counts as locked, so the button is unlocked only when the record
            // exists and is available.
            if (vehicleData != null) return !vehicleData.Available;

            return true;
        }
    }

    private void Awake()
    {
        base.Awake();

		Vehicle vehicle = PlayerProgression.Vehicles.Where(x => x.GetID() == VehicleCode).FirstOrDefault();
       
		// If no record matches VehicleCode, the first entry in PlayerProgression.Vehicles is used
		// instead.
		if (vehicle != null)
			vehicleData = vehicle;
		else
			vehicleData = PlayerProgression.Vehicles [0];
    }

    private void OnEnable()
    {
        base.OnEnable();      
        
		// Subscribing here and unsubscribing in OnDisable means a disabled button ignores stats
		// changes, and Refresh then brings the display up to date at once.
		vehicleData.OnStatsUpdated += OnStatsUpdatedEventHandler;        

        Refresh();
    }

    private void OnDisable()
    {
        base.OnDisable();

		vehicleData.OnStatsUpdated -= OnStatsUpdatedEventHandler;
    }

    private void OnStatsUpdatedEventHandler(Vehicle newVehicle)
    {
        Refresh();
    }

    private void Refresh()
    {        
        SetLocked(IsLocked);

        if(vehicleData != null)
            UpdateStatus(vehicleData.UILevel, vehicleData.PacketCount, vehicleData.PacketsNeeded);
    }

    //updates the level number and progress bar elements on the button
    public void UpdateStatus(int currentLevel, int currentProgress, int totalProgress)
    {        
        if (!IsLocked)
        {
            levelCountText.text = currentLevel.ToString();

            //if we reach level 99 we could either see 99 / 99 or max
			if(currentLevel >= 99)
            {
				PlayerProgression.Statsit.Level99Reached = true;
                // At level 99 or higher the bar is drawn at full width and labelled with the
                // localized max text.
                progressBar.sizeDelta = new Vector2(PROGRESS_BAR_SIZE, progressBar.rect.height);
                progressbarText.text = BellariaLanguageManager.GetText("Common.Max");
            }
            else
            {
				// Example: level 33 gives 33/99 of PROGRESS_BAR_SIZE, a third of the bar, labelled
				// "33/99".
				progressBar.sizeDelta = new Vector2((float)currentLevel / 99f * PROGRESS_BAR_SIZE, progressBar.rect.height);
				progressbarText.text = currentLevel + "/" + 99;          
            }
        }
        else
        {            
            // Example: 5 of 20 packets fills a quarter of the bar, labelled "5/20".
            progressBar.sizeDelta = new Vector2((float)currentProgress / totalProgress * PROGRESS_BAR_SIZE, progressBar.rect.height);            
            progressbarText.text = currentProgress + "/" + totalProgress;
        }
    }
}
