using System;
using System.Collections.Generic;
using System.Linq;
using Bellaria.AdsSystem;
using Bellaria.Backend;
using Bellaria.Facebook;
using Bellaria.GameServices;
using Bellaria.IAP;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// What Unity's scene 0 and prefab files would hold, built in code: the GameInit scene, the GameManager prefab with
/// the managers and the UI, a level prefab for each episode's LevelFolder + "/1" and a vehicle prefab for each
/// Vehicle.Path, registered with the engine's Resources and SceneManager. Null engine-type fields are left to the
/// engine's placeholder fill; arrays and the game's own component references are wired here.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Starts the highscore server stand-in when the environment is LOCAL (the host's default), registers
    /// everything and loads scene 0.
    /// </summary>
    public static void Boot()
    {
        if (Environment.GetEnvironmentVariable("GAME_ENVIRONMENT") == null)
            Environment.SetEnvironmentVariable("GAME_ENVIRONMENT", "LOCAL");
        if (EnvironmentSettings.Environment == EnvironmentSettings.ClientEnvironment.LOCAL && !HighscoreServer.IsRunning)
        {
            try { HighscoreServer.Start(); }
            catch (System.Net.Sockets.SocketException e) { Console.WriteLine("Highscore server not started (" + e.Message + "); using the one on the port"); }
        }
        Build();
        Engine.LoadFirstScene();
    }

    /// <summary>
    /// Registers the prefabs and scene 0; tests call this after Engine.Reset.
    /// </summary>
    public static void Build()
    {
        GameObject particle = Asset("Particle", typeof(ParticleSystem));
        List<Vehicle> vehicles = PlayerProgression.CreateBaseVehicles();
        GameObject[] vehicleUI = new GameObject[vehicles.Count];
        for (int i = 0; i < vehicleUI.Length; i++)
            vehicleUI[i] = VehicleModel(i);

        foreach (Vehicle vehicle in vehicles)
            Resources.Register(vehicle.Path, VehiclePrefab(vehicle, particle));
        GameObject obstacle = Obstacle();
        obstacle.tag = "terrainObject"; // the crates that fall on the road are hit as the road is
        foreach (Episode episode in PlayerProgression.CreateBaseEpisodes())
            Resources.Register(episode.LevelFolder + "/1", Level(episode, obstacle));

        GameObject gameManager = GameManagerPrefab(vehicles, vehicleUI);
        GameObject init = Asset("GameInit", typeof(GameInit), typeof(TutorialManager));
        init.GetComponent<GameInit>().GameManagerGO = gameManager;
        init.GetComponent<TutorialManager>().enabled = false;
        GameObject pools = Pools();
        GameObject gui = DebugGUI();
        GameObject traffic = TrafficCar(particle);
        GameObject[] pickups = Pickups().Concat(new[] { UIAsset("Skijump Meter", typeof(Animator), typeof(SkijumpMeter)) }).ToArray();

        SceneManager.Register(0, "Game", () =>
        {
            // A scene load creates its objects, then wakes them, as Instantiate of an asset does.
            foreach (GameObject root in new[] { init, pools, gui }.Concat(pickups))
                UnityEngine.Object.Instantiate(root).name = root.name;
            // Two traffic cars (the AI rival) ahead of the start; each is its own root, as they compare roots.
            foreach (float x in new[] { 150f, 320f })
                UnityEngine.Object.Instantiate(traffic, new Vector3(x, 620f, 0f), Quaternion.identity).name = traffic.name;
        });
    }

    /// <summary>
    /// A new object under parent (an asset root or a child of one) with the given components.
    /// </summary>
    public static GameObject Make(string name, Transform parent, params Type[] components)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        foreach (Type type in components)
            go.AddComponent(type);
        return go;
    }

    /// <summary>
    /// A UI object: a RectTransform with the given components.
    /// </summary>
    static GameObject UI(string name, Transform parent, params Type[] components)
    {
        return Make(name, parent, new[] { typeof(RectTransform) }.Concat(components).ToArray());
    }

    static GameObject Asset(string name, params Type[] components)
    {
        GameObject go = GameObject.CreateAsset(name);
        foreach (Type type in components)
            go.AddComponent(type);
        return go;
    }

    /// <summary>
    /// The chain of children "a/b/c" below root (made where missing); the last gets the components.
    /// </summary>
    static GameObject Path(Transform root, string path, params Type[] components)
    {
        Transform at = root;
        foreach (string name in path.Split('/'))
            at = at.FindChild(name) ?? UI(name, at).transform;
        foreach (Type type in components)
            at.gameObject.AddComponent(type);
        return at.gameObject;
    }

    static T[] Children<T>(Transform parent, string name, int count, params Type[] components) where T : Component
    {
        T[] result = new T[count];
        for (int i = 0; i < count; i++)
            result[i] = UI(name + " " + i, parent, components).GetComponent<T>();
        return result;
    }

    // ---------------------------------------------------------------- GameManager prefab

    static GameObject GameManagerPrefab(List<Vehicle> vehicles, GameObject[] vehicleUI)
    {
        GameObject root = Asset("GameManager",
            typeof(GameManager), typeof(Purchaser), typeof(IAPStoreFormatter), typeof(UIManagerGame), typeof(GameEvents), typeof(AnimationManager),
            typeof(MenuEvents), typeof(BellariaGameService), typeof(FacebookUtil), typeof(BellariaHTTPManager),
            typeof(BobSoundManager), typeof(AdsSystem), typeof(CustomizationManager), typeof(VehicleCustomization),
            typeof(TimeManager), typeof(BobEventManager), typeof(EventSystem));
        Transform t = root.transform;

        GameObject camera = Make("Main Camera", t, typeof(Camera), typeof(CameraSetup), typeof(SmoothCamera2D));
        camera.tag = "MainCamera";
        Character(t);

        Transform canvas = UI("Canvas", t).transform;
        UIManagerGame ui = root.GetComponent<UIManagerGame>();
        AnimationManager anim = root.GetComponent<AnimationManager>();
        MenuEvents menu = root.GetComponent<MenuEvents>();

        ui.playButton = UI("Play Button", canvas, typeof(Button), typeof(GetFocus)).GetComponent<Button>();
        menu.PlayButton = ui.playButton.gameObject;
        menu.ContinueButton = UI("Continue Button", canvas, typeof(Button), typeof(GetFocus));
        menu.ResumeButton = UI("Resume Button", canvas, typeof(Button), typeof(GetFocus));
        menu.TapToContinueButton = UI("Tap To Continue Button", canvas, typeof(Button), typeof(GetFocus));
        menu.ValintaPlayButton = UI("Valinta Play Button", canvas, typeof(Button), typeof(GetFocus));
        UI("Menu Button", canvas, typeof(Button));
        List<Episode> episodes = PlayerProgression.CreateBaseEpisodes();
        ui.vehiclesPanel = ScrollMenu("Vehicles Panel", "VehiclePanel", canvas, Enums.SelectedScrollMenu.Vehicle, vehicles.Count,
            (go, i) => go.AddComponent<VehicleButton>().VehicleCode = vehicles[i].GetID());
        ui.episodesPanel = ScrollMenu("Episodes Panel", "EpisodePanel", canvas, Enums.SelectedScrollMenu.Episode, episodes.Count,
            (go, i) => go.AddComponent<EpisodeButton>().EpisodeCode = episodes[i].Code);

        // Settings: tabs 0 Store, 1 Character, 2 Settings, 3 Stats, 4 Help, 5 Credits, 6 Sounds.
        ui.settingsPanel = UI("Settings Panel", canvas, typeof(SettinsPanelScript));
        ui.tabs = new GameObject[7];
        string[] tabNames = { "Store", "Character", "Settings", "Stats", "Help", "Credits", "Sounds" };
        for (int i = 0; i < tabNames.Length; i++)
            ui.tabs[i] = UI(tabNames[i] + " Tab", ui.settingsPanel.transform);
        ui.tabs[3].AddComponent<StatsPanel>();
        ui.helpPages = Children<RectTransform>(ui.tabs[4].transform, "Help Page", 5);
        ui.LanguagePanel = UI("Language Panel", ui.tabs[2].transform, typeof(LanguageSelector));
        foreach (string code in new[] { "en", "fi", "ru", "de", "ja", "ko-KR", "zh-CHS" })
            UI(code, ui.LanguagePanel.transform, typeof(Button), typeof(LanguageButton)).GetComponent<LanguageButton>().LanguageCode = code;
        ui.NotificationSwitch = Switch("Notification Switch", ui.tabs[2].transform);
        ui.NotificationSwitch.gameObject.AddComponent<NotificationSwitch>().SwitchOn = ui.NotificationSwitch.FindChild("Switch On").GetComponent<Image>();
        UI("Player Name", ui.tabs[2].transform, typeof(PlayerName), typeof(GetFocus));
        UI("Facebook Connect", ui.tabs[2].transform, typeof(FacebookConnect));
        ui.LanguageButton = Path(ui.tabs[2].transform, "Language Button/Icon", typeof(Image)).transform.parent as RectTransform;
        ui.Flags = Enum.GetNames(typeof(Enums.LanguageFlags)).Select(n => Resources.Load<Sprite>("Flags/" + n)).ToArray();
        ui.SFXSwitch = Switch("SFX Switch", ui.tabs[6].transform);
        ui.MusicSwitch = Switch("Music Switch", ui.tabs[6].transform);
        ui.ValintaSwitch = Switch("Valinta Switch", ui.tabs[6].transform);
        ui.RandomizerSwitch = Switch("Randomizer Switch", ui.tabs[1].transform);
        ui.GooglePlayGameServicesPanel = UI("Google Play Game Services", ui.tabs[3].transform, typeof(PlayGamePanel));
        PlayGamePanel playGames = ui.GooglePlayGameServicesPanel.GetComponent<PlayGamePanel>();
        playGames.switchOn = (RectTransform)UI("Switch On", playGames.transform, typeof(Image)).transform;
        playGames.achievementsButton = UI("Achievements Button", playGames.transform, typeof(Button)).GetComponent<Button>();
        playGames.leaderboardsButton = UI("Leaderboards Button", playGames.transform, typeof(Button)).GetComponent<Button>();
        ui.settingsPanel.SetActive(false);

        ui.resultPanel = UI("Result Panel", canvas, typeof(ResultPanel));
        HallOfFamePanel hallOfFame = UI("Hall Of Fame Panel", canvas, typeof(HallOfFamePanel)).GetComponent<HallOfFamePanel>();
        hallOfFame.ScoreRows = Children<Text>(hallOfFame.transform, "Score Row", 10, typeof(Text));
        UI("Game Over Panel", canvas, typeof(GameOverPanelScript));
        UI("Event Result Panel", canvas, typeof(EventResultPanel));
        UI("Slot Machine", canvas, typeof(SlotMachine));
        UI("Game Progress Panel", canvas, typeof(GameProgressPanel));
        UI("Level Panel", canvas, typeof(LevelPanel));
        UI("Attention Panel", canvas, typeof(AttentionPanel));
        EkkuPanel ekku = UI("Ekku Panel", canvas, typeof(EkkuPanel)).GetComponent<EkkuPanel>();
        ekku.EkkuSprites = Enumerable.Range(0, 6).Select(i => Resources.Load<Sprite>("Ekku/" + i)).ToArray();
        ekku.StateObjects = Enum.GetNames(typeof(EkkuPanel.States)).Select(n => UI(n, ekku.transform)).ToArray();
        UI("Speedometer", canvas, typeof(SpeedoMeter));
        UI("Meter Trip", canvas, typeof(MeterTrip));

        VehicleInfoPanelScript info = UI("Vehicle Info Panel", canvas, typeof(VehicleInfoPanelScript)).GetComponent<VehicleInfoPanelScript>();
        info.VehiclePrefabs = vehicleUI.ToList();
        info.HubcapImage = new Image[2];
        VehicleCustomization customizationMenu = root.GetComponent<VehicleCustomization>();
        customizationMenu.ColorsPanel = CustomizationMenu("Colors Panel", "ColorsPanel", canvas, Enums.SelectedScrollMenu.CarColor, 8);
        customizationMenu.StickersPanel = CustomizationMenu("Stickers Panel", "StickersPanel", canvas, Enums.SelectedScrollMenu.CarSticker, 8);
        customizationMenu.HubcapsPanel = CustomizationMenu("Hubcaps Panel", "HubcapsPanel", canvas, Enums.SelectedScrollMenu.CarHubcap, 8);

        // Gift boxes: the packet button (opened by the packets button) and the card prefab it deals.
        ui.packetButton = UI("Packet Button", canvas, typeof(Button), typeof(PacketButton));
        ui.packetButton.SetActive(false);
        ui.packetContentPrefab = (RectTransform)UIAsset("Packet Content", typeof(PacketContent), typeof(Animator)).transform;
        ui.boosterPrefab = (RectTransform)UIAsset("Booster", typeof(Animator)).transform;
        UI("Icon", ui.boosterPrefab, typeof(Image));
        ui.BoxRewardButton = UI("Box Reward Button", canvas, typeof(Button)).GetComponent<Button>();
        UI("Icon", ui.BoxRewardButton.transform, typeof(Image));
        ui.BoxRewardButtonGraphics = new List<Sprite> { Resources.Load<Sprite>("BoxRewardInterstitial"), Resources.Load<Sprite>("BoxRewardVideo") };
        ui.IAMask = UI("In App Mask", canvas, typeof(InAppMask));
        ui.IAMask.GetComponent<InAppMask>().ContinueButton = UI("Continue Button", ui.IAMask.transform, typeof(Button), typeof(GetFocus)).GetComponent<Button>();
        ui.IAMask.SetActive(false);
        // The store tab: the chest price (the first product), the support tier's coffee and price.
        root.GetComponent<IAPStoreFormatter>().IAPPrices = new[] { UI("Chest Price", ui.tabs[0].transform, typeof(Text)).GetComponent<Text>() };
        ui.CurrentSupportSprite = UI("Support Sprite", ui.tabs[0].transform, typeof(Image));
        ui.SupportCoffees = Enumerable.Range(0, 5).Select(i => Resources.Load<Sprite>("Coffee/" + i)).ToArray();
        ui.IANotification = UI("In App Notification", canvas, typeof(InAppNotification));
        ui.IANotification.GetComponent<InAppNotification>().items = new[] { "Error", "BuyChest", "SupportDevs", "ResetTimer", "DoubleBoxes", "Dashboard", "CharacterParts" }
            .Select(n => (RectTransform)UIAsset("Item " + n, n == "DoubleBoxes" ? new[] { typeof(ItemDoubleBoxes) } : new Type[0]).transform).ToArray();
        // Shown before it is first active (no wake-up fill yet): its texts and spot are wired here.
        InAppNotification notification = ui.IANotification.GetComponent<InAppNotification>();
        notification.descriptionText = UI("Description", ui.IANotification.transform, typeof(Text)).GetComponent<Text>();
        notification.itemSpot = (RectTransform)UI("Item Spot", ui.IANotification.transform).transform;
        notification.megamanParticles = UI("Particles", ui.IANotification.transform);
        notification.ExitButton = UI("Exit Button", ui.IANotification.transform, typeof(Button)).GetComponent<Button>();
        ui.IANotification.SetActive(false);

        // The feedback animators with the texts AnimationManager looks up by path.
        anim.animFeedbackLeft = Path(canvas, "Feedbacks Panel/Left/Animator", typeof(Animator)).GetComponent<Animator>();
        Path(canvas, "Feedbacks Panel/Left/Animator/Giftbox Feedback/Giftbox Count Text", typeof(Text));
        anim.animFeedbackRight = Path(canvas, "Feedbacks Panel/Right/Animator", typeof(Animator)).GetComponent<Animator>();
        Path(canvas, "Feedbacks Panel/Right/Animator/Flipbonus Feedback/Content/Flipbonus Count Text", typeof(Text));

        Tutorials tutorials = UI("Tutorials", canvas, typeof(Tutorials)).GetComponent<Tutorials>();
        tutorials.tutorials = Enumerable.Range(0, 12).Select(i => UIAsset("Tutorial " + i, typeof(Animator))).ToArray();
        tutorials.easterEggs = new[] { UIAsset("Easter Egg", typeof(Animator)) };
        tutorials.eventTutorials = new[] { UIAsset("Event Tutorial", typeof(Animator)) };
        return root;
    }

    /// <summary>
    /// The player character of the menu and the character settings; it wakes before the canvas, as the progression
    /// load waits for its sprite catalogues and the menu's select buttons read the progression.
    /// </summary>
    static GameObject Character(Transform parent)
    {
        GameObject go = Make("Player Character", parent, typeof(CharacterSettings));
        Make("Animator", go.transform, typeof(Animator));
        CharacterSettings settings = go.GetComponent<CharacterSettings>();
        Func<string, int, Sprite[]> sprites = (part, count) => Enumerable.Range(0, count).Select(i => Resources.Load<Sprite>("Character/" + part + i)).ToArray();
        settings.BodySprites = sprites("Body", 6);
        settings.HandSprites = sprites("Hand", 6);
        settings.LegSprites = sprites("Leg", 6);
        settings.DecorationSprites = sprites("Decoration", 6);
        settings.HairSprites = sprites("Hair", 6);
        settings.ClothesSprites = sprites("Clothes", 6);
        settings.ShoeSprites = sprites("Shoe", 6);
        settings.GlovesSprites = sprites("Gloves", 6);
        settings.HatSprites = sprites("Hat", 6);
        settings.camera = Make("Character Camera", go.transform, typeof(Camera)).GetComponent<Camera>();
        CustomizationManager customization = parent.GetComponent<CustomizationManager>();
        customization.MyColors = Enumerable.Range(0, 8).Select(i => new Color32((byte)(i * 32), (byte)(255 - i * 32), 128, 255)).ToList();
        customization.Stickers = Enumerable.Range(0, 8).Select(i => Resources.Load<Sprite>("Stickers/" + i)).ToList();
        customization.HubCaps = Enumerable.Range(0, 8).Select(i => Resources.Load<Sprite>("Hubcaps/" + i)).ToList();
        return go;
    }

    static GameObject UIAsset(string name, params Type[] components)
    {
        return Asset(name, new[] { typeof(RectTransform) }.Concat(components).ToArray());
    }

    static RectTransform Switch(string name, Transform parent)
    {
        GameObject go = UI(name, parent, typeof(Button));
        UI("Switch On", go.transform, typeof(Image));
        return (RectTransform)go.transform;
    }

    /// <summary>
    /// A looping selection menu: partition 0 is "random", partition i + 1 the button of item i.
    /// </summary>
    static GameObject ScrollMenu(string name, string tag, Transform parent, Enums.SelectedScrollMenu type, int items, Action<GameObject, int> button)
    {
        GameObject go = UI(name, parent, typeof(Button), typeof(GetFocus), typeof(SwipeScrollSnapMenu));
        go.tag = tag;
        SwipeScrollSnapMenu menu = go.GetComponent<SwipeScrollSnapMenu>();
        menu.menuType = type;
        menu.content = (RectTransform)UI("Content", go.transform).transform;
        menu.partitions = new RectTransform[items + 1];
        for (int i = 0; i <= items; i++)
        {
            GameObject part = UI(i == 0 ? "Random" : "Item " + i, menu.content, typeof(Button));
            foreach (string child in new[] { "Image", "Lock Icon", "Progress Bar Add", "Progress Bar", "Progress Bar Text", "Level Count Text" })
                UI(child, part.transform, child.EndsWith("Text") ? new[] { typeof(Text) } : child.Contains("Bar") ? new Type[0] : new[] { typeof(Image) });
            if (i > 0)
                button(part, i - 1);
            menu.partitions[i] = (RectTransform)part.transform;
            menu.partitions[i].anchoredPosition = new Vector2(0, -i);
        }
        return go;
    }

    /// <summary>
    /// A closed panel with the carousel (tagged) of one customisation kind: partition 0 is "random", partition i + 1 part i,
    /// whose child 2 is the lock hidden once the part is owned; the panel's save button closes the customisation.
    /// </summary>
    static GameObject CustomizationMenu(string name, string tag, Transform parent, Enums.SelectedScrollMenu type, int parts)
    {
        GameObject panel = UI(name, parent);
        SwipeScrollSnapMenu menu = UI("Carousel", panel.transform, typeof(Button), typeof(SwipeScrollSnapMenu)).GetComponent<SwipeScrollSnapMenu>();
        menu.tag = tag;
        menu.menuType = type;
        menu.content = (RectTransform)UI("Content", menu.transform).transform;
        menu.partitions = new RectTransform[parts + 1];
        for (int i = 0; i <= parts; i++)
        {
            GameObject part = UI(i == 0 ? "Random" : "Part " + (i - 1), menu.content, typeof(Button));
            foreach (string child in new[] { "Image", "Frame", "Lock Icon" })
                UI(child, part.transform, typeof(Image));
            menu.partitions[i] = (RectTransform)part.transform;
            menu.partitions[i].anchoredPosition = new Vector2(0, -i);
        }
        menu.ButtonClose = UI("Save Button", panel.transform, typeof(Button), typeof(VehicleCustomizationSaveButton)).GetComponent<Button>();
        panel.SetActive(false);
        return panel;
    }

    /// <summary>
    /// The vehicle shown in the vehicle info panel, with the images the panel colours.
    /// </summary>
    static GameObject VehicleModel(int index)
    {
        GameObject go = UIAsset("Vehicle Model " + index, typeof(Image));
        foreach (string child in new[] { "Hubcap Rear", "Hubcap Front", "Color", "Details", "Sticker" })
            UI(child, go.transform, typeof(Image));
        return go;
    }

    // ---------------------------------------------------------------- vehicle prefab

    /// <summary>
    /// Body on the tires' wheel joints: root (tagged Player) holding the car body and the front and rear tires.
    /// </summary>
    static GameObject VehiclePrefab(Vehicle vehicle, GameObject particle)
    {
        GameObject root = Asset(vehicle.PrefabName, typeof(CarHealth), typeof(CarInput));
        root.tag = "Car Container";
        root.transform.position = new Vector3(5f, 600.5f, 0f);
        GameObject rear = Tire("Rear Tire", "rear_tire", root.transform, new Vector2(-1.5f, 0f), particle);
        GameObject front = Tire("Front Tire", "front_tire", root.transform, new Vector2(1.5f, 0f), particle);

        GameObject body = Make("Car", root.transform, typeof(Rigidbody2D), typeof(Car), typeof(CarInfo), typeof(StatsCounter),
            typeof(MotorBreaker), typeof(OilLeaker));
        GameObject magnet = Make("Prize Magnet", body.transform, typeof(CircleCollider2D), typeof(BoosterHandler));
        magnet.layer = 2;
        magnet.tag = "prizeMagnetArea";
        magnet.GetComponent<CircleCollider2D>().isTrigger = true;
        magnet.GetComponent<CircleCollider2D>().radius = 5f;
        body.tag = "Player";
        body.transform.localPosition = new Vector3(0f, 0.5f, 0f);
        body.GetComponent<Rigidbody2D>().mass = 10f;
        body.GetComponent<Rigidbody2D>().angularDrag = 2f;
        Car car = body.GetComponent<Car>();
        car.CarNumber = vehicle.GetID();
        car.EngineSoundAsset = "event:/Engines/" + vehicle.PrefabName;
        car.propellerPrefab = Asset("Propeller", typeof(Animator), typeof(CircleCollider2D), typeof(Propeller));
        car.propellerPrefab.GetComponent<CircleCollider2D>().isTrigger = true;
        foreach (GameObject tire in new[] { front, rear })
        {
            WheelJoint2D joint = body.AddComponent<WheelJoint2D>();
            joint.connectedBody = tire.GetComponent<Rigidbody2D>();
            joint.useMotor = true;
        }
        body.AddComponent<JointBreaker>();
        GameObject shell = Make("Body", body.transform, typeof(BoxCollider2D), typeof(CarBody));
        DamageParts(body, shell, front, rear);
        // The body's paint (the colour of the first child of a breakable part) and the sticker on it.
        GameObject paint = Make("Color", shell.transform, typeof(SpriteRenderer), typeof(CarPartsGraphics));
        paint.GetComponent<CarPartsGraphics>().PartVariations = shell.GetComponent<CarPartsGraphics>().PartVariations.Select(r => new CarPartsGraphics.Row { damage = r.damage, sprite = Resources.Load<Sprite>("Parts/Color" + r.damage) }).ToArray();
        Make("Sticker", paint.transform, typeof(SpriteRenderer)).tag = "StickerSpot";
        shell.GetComponent<Collider2D>().sharedMaterial = new PhysicsMaterial2D();
        Make("Propeller", body.transform);
        Particles(body, particle);
        return root;
    }

    /// <summary>
    /// The breakable parts: the body (vital), a bumper on a hinge of the car body, a shock over each tire (hit by
    /// its tire), the driver's head; the tires' wear sprites.
    /// </summary>
    static void DamageParts(GameObject body, GameObject shell, GameObject front, GameObject rear)
    {
        shell.AddComponent<SpriteRenderer>();
        shell.AddComponent<CarPartsGraphics>().PartVariations = new[] { 75, 50, 25 }.Select(d => new CarPartsGraphics.Row { damage = d, sprite = Resources.Load<Sprite>("Parts/Body" + d) }).ToArray();
        CarPartsBreaker frame = shell.AddComponent<CarPartsBreaker>();
        frame.VitalPart = true;
        frame.SpawnParticles = true;
        GameObject bumper = Make("Bumper", body.transform, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(SpriteRenderer), typeof(CarPartsBreaker));
        bumper.transform.localPosition = new Vector3(2f, 0f, 0f);
        bumper.GetComponent<CircleCollider2D>().radius = 0.3f;
        HingeJoint2D hinge = body.AddComponent<HingeJoint2D>();
        hinge.connectedBody = bumper.GetComponent<Rigidbody2D>();
        hinge.useMotor = true;
        bumper.GetComponent<CarPartsBreaker>().LoosingJoint = hinge;
        bumper.GetComponent<CarPartsBreaker>().LoosingObject = true;
        GameObject hubcap = Asset("Hubcap", typeof(SpriteRenderer), typeof(Rigidbody2D));
        foreach (GameObject tire in new[] { front, rear })
        {
            tire.AddComponent<SpriteRenderer>();
            tire.AddComponent<TireGraphics>().WheelVariations = new[] { 70, 40, 10 }.Select(d => new TireGraphics.Row { damage = d, sprite = Resources.Load<Sprite>("Parts/Tire" + d), colliderRadius = 0.5f, releaseHubcap = true }).ToArray();
            GameObject shock = Make(tire.name.Replace("Tire", "Shock"), body.transform, typeof(CircleCollider2D), typeof(TireBreaker));
            shock.transform.localPosition = new Vector3(tire.transform.localPosition.x, 0f, 0f);
            shock.GetComponent<CircleCollider2D>().radius = 0.3f;
            shock.GetComponent<TireBreaker>().tire = tire;
            shock.GetComponent<TireBreaker>().hubcapPrefab = hubcap;
        }
        GameObject head = Make("Head", body.transform, typeof(CircleCollider2D), typeof(HeadCollision));
        head.transform.localPosition = new Vector3(0f, 1f, 0f);
        head.GetComponent<CircleCollider2D>().radius = 0.3f;
        head.GetComponent<HeadCollision>().hitParticle = Make("Hit Particle", head.transform, typeof(ParticleSystem), typeof(ParticleSystemRenderer));
    }

    static GameObject Tire(string name, string tag, Transform parent, Vector2 position, GameObject particle)
    {
        GameObject tire = Make(name, parent, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(Tire));
        Make("Hubcap", tire.transform, typeof(SpriteRenderer));
        tire.GetComponent<Tire>().FireParticle = particle;
        tire.tag = tag;
        tire.layer = LayerMask.NameToLayer("Wheel"); // off the Default layer its ground ray looks for
        tire.transform.localPosition = position;
        tire.GetComponent<CircleCollider2D>().radius = 0.5f;
        tire.GetComponent<Collider2D>().sharedMaterial = new PhysicsMaterial2D();
        return tire;
    }

    /// <summary>
    /// A car body's particle spots, each effect the one particle asset.
    /// </summary>
    static void Particles(GameObject body, GameObject particle)
    {
        ParticleManager particles = Make("Particles", body.transform, typeof(ParticleManager)).GetComponent<ParticleManager>();
        foreach (string spot in new[] { "Smoke", "Gravel", "Brake Gravel", "Boost", "Hit-Sparkles", "Boom" })
            Make(spot, particles.transform);
        particles.Smoke = particles.Gravel = particles.BrakeGravel = particles.Boost = particles.HitSparkles = particle;
        particles.Glass = particles.Boom = particles.Fire = particle;
    }

    // ---------------------------------------------------------------- level prefab

    /// <summary>
    /// A level: the road generator from the start point at (0, 600), a hill block and the endless block, with the
    /// pickup, wind and obstacle settings beside it.
    /// </summary>
    static GameObject Level(Episode episode, GameObject obstacle)
    {
        GameObject root = Asset(episode.Name + " Level 1", typeof(RalvarexGenerator), typeof(EccuGenerator), typeof(windgenerator),
            typeof(EndlessManager), typeof(DynamicPool), typeof(FlyingObstaclesDispenser));
        root.transform.position = new Vector3(0f, 600f, 0f);
        root.GetComponent<DynamicPool>().Prefab = obstacle;
        // A crate: what falls ahead of the car and what the AI rival throws.
        root.GetComponent<FlyingObstaclesDispenser>().ObstacleVariations = new[] { new EventObstacleDispenser.Row
            { sprite = Resources.Load<Sprite>("object-random-crate"), mass = 2f, squareObject = true, squareSideLength = 2f, sound = "" } };
        Make("Startpoint", root.transform, typeof(StartpointBlock));
        HillGenerator2000 hills = Make("Hills", root.transform, typeof(HillGenerator2000)).GetComponent<HillGenerator2000>();
        hills.Length = 300;
        hills.Height = 0.5f;
        hills.Scale = 20f;
        EndlessGeneratorMaster endless = Make("Endless", root.transform, typeof(EndlessGeneratorMaster)).GetComponent<EndlessGeneratorMaster>();
        endless.Amplitude = 1f;
        Make("EndlessChild", endless.transform, typeof(EndlessGeneratorChild));
        Make("EndlessChild", endless.transform, typeof(EndlessGeneratorChild)).GetComponent<EndlessGeneratorChild>().Amplitude = 10f;
        EventObstacles(root.transform);
        return root;
    }

    /// <summary>
    /// The cow event's obstacles: its own pool of obstacles that can be cows or footballs.
    /// </summary>
    static void EventObstacles(Transform level)
    {
        GameObject cow = Obstacle();
        cow.AddComponent<CowScript>();
        cow.AddComponent<Football>().goaliePrefab = Asset("Goalie", typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Goalie));
        GameObject go = Make("Event Obstacles", level, typeof(DynamicPool), typeof(EventObstacleDispenser));
        go.GetComponent<DynamicPool>().Prefab = cow;
        go.GetComponent<EventObstacleDispenser>().ObstacleVariations = new[] { "object-random-small-cow", "object-random-football" }
            .Select(n => new EventObstacleDispenser.Row { sprite = Resources.Load<Sprite>(n), mass = 5f, roundObject = true, colliderRadius = 1.5f, sound = "" }).ToArray();
    }

    /// <summary>
    /// A traffic car with the AI driver (root tagged AiCarContainer): Base carries the body, wheel joints and
    /// parts, the player collider that is live in events, the tires and the particle spots; name plates above.
    /// </summary>
    static GameObject TrafficCar(GameObject particle)
    {
        GameObject root = Asset("Traffic Car", typeof(ReusableNPCCart));
        root.tag = "AiCarContainer";
        ReusableNPCCart cart = root.GetComponent<ReusableNPCCart>();
        cart.layerToCheck = 1;
        // The car it follows is found at Start: a missing reference, as the prefab's empty field.
        cart.Player = new GameObject("Player").transform;
        UnityEngine.Object.DestroyImmediate(cart.Player.gameObject);
        cart.NamePlate = Make("Name Plate", root.transform, typeof(TextMesh));
        cart.NamePlateDup = Make("Name Plate Shadow", root.transform, typeof(TextMesh));

        GameObject body = Make("Base", root.transform, typeof(Rigidbody2D), typeof(AiCar), typeof(AiCarInfo), typeof(AiJointBreaker));
        body.GetComponent<Rigidbody2D>().mass = 10f;
        body.GetComponent<AiCar>().centerOfMass = Make("Center Of Mass", body.transform).transform;
        GameObject shell = Make("Body", body.transform, typeof(BoxCollider2D), typeof(AiCarBody));
        shell.tag = "ai_player";
        Make("Player Collider", body.transform, typeof(BoxCollider2D), typeof(NPCPlayerCollider));
        GameObject bumper = Make("Bumper", body.transform, typeof(SpriteRenderer), typeof(CircleCollider2D), typeof(CarPartsGraphics), typeof(AiCarPartsBreaker));
        GameObject paint = Make("Color", bumper.transform, typeof(SpriteRenderer), typeof(CarPartsGraphics));
        paint.tag = "ColorablePart";
        foreach (GameObject part in new[] { bumper, paint })
            part.GetComponent<CarPartsGraphics>().PartVariations = new[] { 100, 60, 20 }.Select(d => new CarPartsGraphics.Row
                { sprite = Resources.Load<Sprite>("AiBumper" + d), damage = d, colliderRadius = 1f }).ToArray();
        foreach (string tire in new[] { "Front", "Rear" })
        {
            GameObject go = Make(tire + " Tire", body.transform, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(AiTire));
            go.tag = "Ai" + tire + "Tire";
            go.transform.localPosition = new Vector2(tire == "Front" ? 1.5f : -1.5f, -0.5f);
            Make("Hubcap", go.transform, typeof(SpriteRenderer)).tag = "AiHubcap" + tire;
            // Free wheels; the rear motor that AiCar sets holds back with a weak torque.
            WheelJoint2D joint = body.AddComponent<WheelJoint2D>();
            joint.connectedBody = go.GetComponent<Rigidbody2D>();
            joint.motor = new JointMotor2D { maxMotorTorque = 10f };
            joint.useMotor = false;
        }
        Particles(body, particle);
        return root;
    }

    static GameObject Obstacle()
    {
        GameObject go = Asset("Obstacle", typeof(FlyingObstacle), typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(BoxCollider2D));
        go.tag = "obstacle";
        Make("Sprite", go.transform, typeof(SpriteRenderer));
        return go;
    }

    /// <summary>
    /// The debug aids: the error overlay, the two FPS counters and the debug keys, with the scene's car and level
    /// debug switches off so that the game runs as released.
    /// </summary>
    static GameObject DebugGUI()
    {
        GameObject gui = Asset("GUI", typeof(ErrorManager));
        arsedropper dropper = gui.AddComponent<arsedropper>();
        dropper.GUI = gui;
        dropper.FPS = Make("FPS", gui.transform, typeof(GUIText), typeof(HUDFPS));
        dropper.FPS2 = Make("FPS2", gui.transform, typeof(GUIText), typeof(HUDFPS2));
        dropper.CAR_DEBUG = dropper.LEVEL_DEBUG = false;
        return gui;
    }

    /// <summary>
    /// The road pickups, each a root (a box reads its root's tag): a gift box, a booster box, a toolbox and a medkit,
    /// each a parachute and a landing crate holding the box. The run moves them ahead of the car.
    /// </summary>
    static GameObject[] Pickups()
    {
        // The car they follow is found at Start: a missing reference, as the prefab's empty field.
        Transform missing = new GameObject("Player").transform;
        UnityEngine.Object.DestroyImmediate(missing.gameObject);
        GameObject[] pickups =
        {
            Pickup("Gift Box", "Untagged", typeof(CollectablePrize), "Giftbox", typeof(Prizebox)),
            Pickup("Booster Box", "Untagged", typeof(CollectableBooster), "Giftbox", typeof(Boosterbox)),
            Pickup("Toolbox", "ToolBox", typeof(CollectableTool), "Toolbox", typeof(Toolbox)),
            Pickup("Medkit", "MedkitBox", typeof(CollectableTool), "Toolbox", typeof(Toolbox)),
        };
        foreach (GameObject pickup in pickups)
            pickup.GetComponent<ReusableItem>().Player = missing;
        pickups[1].GetComponentInChildren<Boosterbox>().boosters = Enum.GetValues(typeof(Enums.BoosterItems)).Cast<Enums.BoosterItems>()
            .Select(b => new Boosterbox.Row { booster = b, sprite = Resources.Load<Sprite>("Boosters/" + b) }).ToArray();
        return pickups;
    }

    static GameObject Pickup(string name, string tag, Type item, string boxName, Type box)
    {
        GameObject root = Asset(name, item);
        root.tag = tag;
        GameObject parachute = Make("Parachute", root.transform, typeof(ToolboxParachute), typeof(SpriteRenderer));
        GameObject crate = Make("LandingCollider", root.transform, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(LandingBox));
        crate.GetComponent<LandingBox>().Parachute = parachute;
        Make("Sprite", crate.transform, typeof(SpriteRenderer));
        Make(boxName, crate.transform, typeof(BoxCollider2D), typeof(SpriteRenderer), box).GetComponent<Collider2D>().isTrigger = true;
        return root;
    }

    /// <summary>
    /// The pools that car parts and oil leaks draw from, found by name.
    /// </summary>
    static GameObject Pools()
    {
        GameObject pools = Asset("Pools");
        GameObject wreckage = Asset("Wreckage Part", typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(WreckagePart));
        wreckage.GetComponent<WreckagePart>().sprites = Enumerable.Range(0, 3).Select(i => Resources.Load<Sprite>("Wreckage/" + i)).ToArray();
        GameObject carPart = Asset("Car Part", typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(ScaleInDuringFlying));
        GameObject oil = Asset("Oil Leak", typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(OilSplashAndFire));
        Path(oil.transform, "Fire/Smoke", typeof(ParticleSystem));
        oil.transform.FindChild("Fire").gameObject.AddComponent<ParticleSystem>();
        Make("FlyingWreckagePartsPool", pools.transform, typeof(DynamicPool)).GetComponent<DynamicPool>().Prefab = wreckage;
        Make("FlyingCarPartsPool", pools.transform, typeof(DynamicPool)).GetComponent<DynamicPool>().Prefab = carPart;
        Make("OilLeakPool", pools.transform, typeof(DynamicPool)).GetComponent<DynamicPool>().Prefab = oil;
        return pools;
    }
}
