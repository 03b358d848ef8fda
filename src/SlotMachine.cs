using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The special event's slot machine: draws the event's vehicle, episode, mutator and overtake target,
/// keeping the player's own choices to be restored when the event ends.
/// </summary>
public class SlotMachine : MonoBehaviour
{
    private static SlotMachine _instance;

    public static SlotMachine instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<SlotMachine>();
            }
            return _instance;
        }
    }

    public int SelectedMutator;
    public int TargetOvertakeAmount = 10;

    void Start()
    {
        Spin();
    }

    // The panel is shown again for each event; at the first boot the progression is not loaded yet.
    void OnEnable()
    {
        if (PlayerProgression.Vehicles != null)
        {
            Spin();
        }
    }

    public void Spin()
    {
        if (GameInfo.EventGoingOn)
        {
            return;
        }

        GameManager.SelectedVehicleIndexBeforeEvent = GameManager.SelectedVehicleIndex;
        GameManager.SelectedEpisodeIndexBeforeEvent = GameManager.SelectedEpisodeIndex;
        // Drawn here rather than by GetRandomVehicle, which would also change the running car's index.
        List<Vehicle> vehicles = PlayerProgression.Vehicles.Where(x => x.Available).ToList();
        GameManager.SlotMachineVehicle = PlayerProgression.Vehicles.IndexOf(vehicles[Random.Range(0, vehicles.Count)]);
        GameManager.SlotMachineEpisode = PlayerProgression.Episodes.IndexOf(PlayerProgression.GetRandomEpisode());
        SelectedMutator = Random.Range(0, (int)BobEventManager.MutatorType.Empty);
        GameInfo.TargetOvertakeAmount = TargetOvertakeAmount;
    }
}
