/*
 * Plays the game in simulated time and checks boot, driving, braking, pausing and the new-player
 * tutorial. Each test boots with GameBoot.Start, advances time with GameBoot.Step, clicks through
 * GameEvents.instance and holds keys with Input.SetKey. It then checks the scene,
 * GameManager.currentUIState and Time.timeScale. Progress and selections live in static
 * PlayerProgression and GameManager state, and the first test expects them to come back after a
 * save and GameBoot.Restart. PlayAndDrive needs a booted menu and skips the tutorial.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DriveTests
{
    // From the menu of a returning player (tutorial played) into a run, gas held.
    static Car PlayAndDrive(float seconds)
    {
        // Without this flag, Play leads into the new-player tutorial, which stops time. The caller
        // must already have booted the game to the menu.
        PlayerProgression.NewPlayerTutorialPlayed = true;
        GameEvents.instance.PlayButtonClick();
        GameBoot.Step(2);
        // Nothing here releases the key, so gas stays held after this returns.
        Input.SetKey(KeyCode.RightArrow, true);
        GameBoot.Step(seconds);
        return Car.instance;
    }

    [Fact]
    public void BootLoadsTheSavedEpisodeLevelAndVehicleWithItsParts()
    {
        GameBoot.Start();
        GameBoot.Step(3);
        Vehicle rally = PlayerProgression.Vehicles[3];
        PlayerProgression.Episodes[1].Bought = true;
        rally.Bought = true;
        GameManager.SelectedEpisodeIndex = 1;
        GameManager.SelectedVehicleIndex = 3;
        // The car's CarNumber is later checked against this same ID.
        GameManager.instance.SecondaryVehicleIndex = (int)rally.GetID();
        GameManager.SelectedColorIndex = 5;
        GameManager.SelectedStickerIndex = 4;
        GameManager.SelectedHubcapIndex = 6;
        // The save comes after every selection, and Restart must bring each one back from it.
        BellariaUtils.SaveBOBPlayerData();

        GameBoot.Restart();
        GameBoot.Step(1);
        Assert.True(PlayerProgression.Vehicles[3].Bought);
        // The level object's name begins with the saved episode's name and " Level 1".
        Assert.StartsWith(PlayerProgression.Episodes[1].Name + " Level 1", Object.FindObjectOfType<RalvarexGenerator>().name);
        Car car = Object.FindObjectOfType<Car>();
        Assert.Equal(rally.GetID(), car.CarNumber);
        Assert.Equal(rally.PrefabName, car.transform.parent.name);
        CustomizationManager parts = CustomizationManager.instance;
        // The sprite's float colour is cast to Color32 so it can match the stored palette entry
        // byte for byte.
        Assert.Equal(parts.MyColors[5], (Color32)car.transform.FindChild("Body/Color").GetComponent<SpriteRenderer>().color);
        Assert.Same(parts.Stickers[4], GameObject.FindGameObjectWithTag("StickerSpot").GetComponent<SpriteRenderer>().sprite);
        // Each tire's first child holds the hubcap sprite.
        Assert.All(car.transform.parent.GetComponentsInChildren<Tire>(), t => Assert.Same(parts.HubCaps[6], t.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite));
    }

    [Fact]
    public void GasDrivesTheCarShowsSpeedAndDistanceAndTheCameraFollows()
    {
        GameBoot.Start();
        GameBoot.Step(3);
        Car car = PlayAndDrive(4);
        // At least one wheel joint must be motorised with a non-zero speed.
        Assert.Contains(car.GetComponents<WheelJoint2D>(), j => j.useMotor && j.motor.motorSpeed != 0f);
        // After two seconds of loading and four of gas, the car must be past x 60 and the camera
        // past x 40, with the car still inside the view.
        Assert.True(car.transform.position.x > 60f);
        Assert.True(int.Parse(Object.FindObjectOfType<SpeedoMeter>().SpeedoMeterText.text) > 10);
        // The meter shows the rounded metres plus " m", so 12.4 metres reads "12 m".
        Assert.Equal(Mathf.Round(CarInfo.metersTravelled) + " m", MeterTrip.instance.MeterText.text);
        Assert.True(CarInfo.metersTravelled > 5f);
        Assert.True(Camera.main.transform.position.x > 40f);
        // The engine sound event is named after the vehicle prefab, which is the car's parent
        // object.
        Assert.Contains("event:/Engines/" + car.transform.parent.name, FMODUnity.RuntimeManager.Played);
        Assert.InRange(Camera.main.WorldToViewportPoint(car.transform.position).x, 0.05f, 0.95f);
    }

    // A six-wheel-drive car: a third wheel joint, the middle wheel's.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void BrakePedalFromStandstillReverses(bool sixWheels)
    {
        GameBoot.Start();
        GameBoot.Step(3);
        PlayerProgression.NewPlayerTutorialPlayed = true;
        GameEvents.instance.PlayButtonClick();
        GameBoot.Step(2);
        Car car = Car.instance;
        if (sixWheels)
        {
            // carSettings is read, changed and written back. That way the change also holds if it
            // is a value type, whose GetValue hands out a boxed copy.
            var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            object settings = typeof(Car).GetField("carSettings", flags).GetValue(car);
            settings.GetType().GetField("carType").SetValue(settings, Enums.CarType.SixWheelDrive);
            typeof(Car).GetField("carSettings", flags).SetValue(car, settings);
            car.gameObject.AddComponent<WheelJoint2D>().connectedBody = car.transform.parent.Find("Rear Tire").GetComponent<Rigidbody2D>();
            // The car's joint array is refreshed so it includes the added third joint.
            typeof(Car).GetField("wheelJoints", flags).SetValue(car, car.GetComponents<WheelJoint2D>());
        }
        float x = car.transform.position.x;
        Input.SetKey(KeyCode.LeftArrow, true);
        GameBoot.Step(2);
        // Braking from standstill sets Direction to -1 and turns the motor speed positive until
        // the car is over one unit behind its start.
        Assert.Equal(-1f, car.Direction);
        Assert.Contains(car.GetComponents<WheelJoint2D>(), j => j.useMotor && j.motor.motorSpeed > 0f);
        Assert.True(car.transform.position.x < x - 1f);
    }

    [Fact]
    public void PauseResumeHomeRestartAndExit()
    {
        GameBoot.Start();
        GameBoot.Step(3);
        Car car = PlayAndDrive(2);
        GameEvents.instance.OnPauseButtonClick();
        // x is taken after the pause, so any movement in the next second fails the test.
        float x = car.transform.position.x;
        GameBoot.Step(1);
        Assert.Equal(Enums.UIState.Pause, GameManager.currentUIState);
        Assert.Equal(x, car.transform.position.x);

        GameEvents.instance.OnResumeButtonClick();
        GameBoot.Step(3);
        // Resume must restore full time, and the car must then gain over ten units in three
        // seconds.
        Assert.Equal(1f, Time.timeScale);
        Assert.True(car.transform.position.x > x + 10f);

        GameEvents.instance.OnPauseButtonClick();
        GameEvents.instance.OnHomeButtonClick();
        GameBoot.Step(3);
        Assert.Equal(Enums.UIState.Menu, GameManager.currentUIState);
        Assert.Equal(1f, Time.timeScale);

        // The pause menu's restart: out of the pause, the run ends, a new one loads.
        GameEvents.instance.PlayButtonClick();
        GameBoot.Step(2);
        GameEvents.instance.OnPauseButtonClick();
        GameEvents.instance.OnExitButtonClick();
        GameEvents.instance.OnRestartButtonClick();
        GameEvents.instance.PlayButtonClick();
        GameBoot.Step(2);
        Assert.Equal(Enums.UIState.Game, GameManager.currentUIState);
        // Play after Restart must build a new car, checked by reference.
        Assert.NotSame(car, Car.instance);
        Assert.True(Car.instance.transform.position.x > 6f);

        GameEvents.instance.OnExitGameButtonClick();
        // No Step runs first, so the click itself must set the quit request.
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void NewPlayerTutorialWaitsForTheRunAndGoesOnAtAPedalPress()
    {
        GameBoot.Start();
        // A new player waits at the menu with time running until Play.
        GameBoot.Step(5);
        Assert.Equal(1f, Time.timeScale);
        GameEvents.instance.PlayButtonClick();
        GameBoot.Step(4);
        Assert.Equal(Enums.UIState.Game, GameManager.currentUIState);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(TutorialManager.instance.TutorialPaused);

        Input.SetKey(KeyCode.RightArrow, true);
        GameBoot.Step(3);
        Assert.False(TutorialManager.instance.TutorialPaused);
        Assert.Equal(1f, Time.timeScale);
        Input.SetKey(KeyCode.RightArrow, false);
        // Letting go of the gas pauses the tutorial again within three seconds.
        GameBoot.Step(3);
        Assert.True(TutorialManager.instance.TutorialPaused);
        // One second of brake finishes the tutorial and marks it played.
        Input.SetKey(KeyCode.LeftArrow, true);
        GameBoot.Step(1);
        Assert.True(PlayerProgression.NewPlayerTutorialPlayed);
    }

    [Fact]
    public void NewPlayerSceneWithoutTheTutorialLoadsTheLevelOnce()
    {
        GameBoot.Start();
        // The tutorial component is removed before the first Step, and the level must then be
        // generated exactly once.
        Object.DestroyImmediate(GameInit.instance.GetComponent<TutorialManager>());
        GameBoot.Step(1);
        Assert.Single(Object.FindObjectsOfType<RalvarexGenerator>());
    }

    // Home, or Exit from the pause menu then tap-to-continue: the waiting step is dropped and Play starts a run.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void LeavingBeforeTheNextTutorialStepLetsANewPlayerPlayAgain(bool exit)
    {
        GameBoot.Start();
        GameBoot.Step(3);
        GameEvents.instance.PlayButtonClick();
        GameBoot.Step(4);
        Input.SetKey(KeyCode.RightArrow, true);
        GameBoot.Step(1);
        GameEvents.instance.OnPauseButtonClick();
        if (exit)
            GameEvents.instance.OnExitButtonClick();
        else
            GameEvents.instance.OnHomeButtonClick();
        GameBoot.Step(6);
        // Six seconds after leaving, time must be running and not held by the dropped step.
        Assert.Equal(1f, Time.timeScale);
        if (exit)
            GameEvents.instance.OnTapToContinueButtonClick();
        GameEvents.instance.PlayButtonClick();
        GameBoot.Step(2);
        Assert.Equal(Enums.UIState.Game, GameManager.currentUIState);
    }
}
