using System.Linq;
using UnityEngine;
using Xunit;

public class BootTests
{
    [Fact]
    public void StartLoadsSavedProgressLevelAndVehicle()
    {
        GameBoot.Start();
        GameBoot.Step(3);
        Assert.Equal(Enums.UIState.Menu, GameManager.currentUIState);
        PlayerProgression.Vehicles[0].PacketCount = 7;
        BellariaUtils.SaveBOBPlayerData();

        GameBoot.Restart();
        GameBoot.Step(1);
        Assert.Equal(7, PlayerProgression.Vehicles[0].PacketCount);
        Assert.NotNull(Object.FindObjectOfType<RalvarexGenerator>());
        Assert.NotNull(Object.FindObjectOfType<Car>());
    }
}
