// The host's scene builders: each makes the objects that a scene's scripts look for, with their
// serialized fields, as the engine would load them from the scene file. Prices, start poses, cargo
// counts and the rest minutes are this example's own plain choices.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// HorseCount sizes the horse prefabs and the market's horse buttons. CartCount sizes the
    /// carts, their loads and the market's cart buttons, so CargoLoads needs at least CartCount
    /// entries. LevelCount sizes the level buttons and the arrival places.
    /// </summary>
    public const int HorseCount = 5;
    public const int CartCount = 4;
    public const int LevelCount = 5;
    // Cargo pieces that each cart's load holds.
    public static readonly int[] CargoLoads = { 3, 4, 5, 6 };
    // Set by the example's --editor-test option: the InputManager reads the keyboard.
    public static bool EditorTest;

    /// <summary>
    /// Each name is tied to the builder that makes that scene's objects; the example loads "Start"
    /// first.
    /// </summary>
    public static void Register()
    {
        // The Start scene holds only an "Ads" object with SplashFirst.
        EngineHost.RegisterScene("Start", () => Add("Ads", null).AddComponent<SplashFirst>());
        EngineHost.RegisterScene("_SplashScreen", BuildSplash);
        EngineHost.RegisterScene("Menu", BuildMenu);
        EngineHost.RegisterScene("Game", BuildGame);
        EngineHost.RegisterScene("Loader", BuildLoader);
        // Farm is a single bare object.
        EngineHost.RegisterScene("Farm", () => Add("Farm house", null));
        EngineHost.RegisterScene("Mill", () => Add("Mill", null).AddComponent<Samoflange>());
        EngineHost.RegisterScene("Yard", BuildYard);
    }

    // A rider on foot in the yard: Backup gives the camera his targets, and the dog follows him.
    // The manager's GameManager only answers the camera, so it stays disabled.
    static void BuildYard()
    {
        // The Manager tag lets scripts and the example's "show" find this object.
        Add("Manager", null, "Manager").AddComponent<GameManager>().enabled = false;
        AddCamera();
        GameObject rider = Add("Yard rider", null, "Player");
        // The rider starts at x -6 and the dog at x -20, so they begin 14 units apart on one line.
        rider.transform.position = new Vector3(-6, 0, 6);
        AddCameraTargets(rider.AddComponent<LocomotionPlayer>());
        Add("Backup", null).AddComponent<Backup>();
        GameObject dog = Add("Dog", null);
        dog.transform.position = new Vector3(-20, 0, 6);
        dog.AddComponent<Animator>();
        dog.AddComponent<CharacterController>();
        dog.AddComponent<DogControl>();
    }

    /// <summary>
    /// The object has no parent when parent is null, so it is a root that the example's "show" can
    /// list.
    /// </summary>
    static GameObject Add(string name, GameObject parent, string tag = "Untagged")
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        if (parent != null)
            go.transform.SetParent(parent.transform);
        return go;
    }

    static GameObject AddCamera()
    {
        // The MainCamera tag is what Camera.main looks up. The camera follow starts with an empty
        // target list.
        GameObject camera = Add("Main Camera", null, "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<cameraFollow>().targets = new List<Transform>();
        camera.transform.position = new Vector3(0, 3, -8);
        return camera;
    }

    static T Add<T>(string name, GameObject parent) where T : Component
    {
        return Add(name, parent).AddComponent<T>();
    }

    // Fills every empty serialized field that only needs an object: a child named after the
    // field with the component that the field's type asks for, or a blank sprite or clip.
    static void Fill(object target, GameObject parent)
    {
        // GetFields gives the public fields, static ones included, so those are skipped below.
        foreach (FieldInfo f in target.GetType().GetFields())
        {
            // Fields that are already set are kept. Callers therefore set the objects they want by
            // hand before calling Fill, as with the fatigue slider and the tool name texts.
            if (f.GetValue(target) != null || f.IsStatic)
                continue;
            // A child takes the field's own name, so a field "imgYon" of type Image becomes a
            // child "imgYon" with an Image. Fields of other types, such as numbers, strings or
            // lists, are left as they are.
            if (f.FieldType == typeof(GameObject))
                f.SetValue(target, Add(f.Name, parent));
            else if (f.FieldType.IsSubclassOf(typeof(Component)))
                f.SetValue(target, Add(f.Name, parent).AddComponent(f.FieldType));
            else if (f.FieldType == typeof(Sprite))
                f.SetValue(target, new Sprite { name = f.Name });
            else if (f.FieldType == typeof(AudioClip))
                f.SetValue(target, new AudioClip { name = f.Name });
        }
    }

    /// <summary>
    /// Names are numbered from 0, so ("ToolName", 2) makes ToolName0 and ToolName1.
    /// </summary>
    static Text[] Texts(string name, int count, GameObject parent)
    {
        Text[] texts = new Text[count];
        for (int i = 0; i < count; i++)
            texts[i] = Add<Text>(name + i, parent);
        return texts;
    }

    static LoadingScreen AddLoadingScreen()
    {
        // Its name starts with "UI Root", so "show" treats it as a UI root. The uiroot tag is set
        // on its object.
        LoadingScreen loading = Add<LoadingScreen>("UI Root", null);
        loading.tag = "uiroot";
        loading.loadingScreen = Add("PanelLoading", loading.gameObject);
        // loadingScreen is set before Fill, so the panel's other fields become children of
        // PanelLoading.
        Fill(loading, loading.loadingScreen);
        // The loading panel starts hidden, so "show" lists it only after a script turns it on.
        loading.loadingScreen.SetActive(false);
        return loading;
    }

    static void BuildSplash()
    {
        // The splash leads to the Menu scene.
        Add<SplashScene>("Splash", null).NextSceneName = "Menu";
        AddLoadingScreen();
    }

    static void BuildMenu()
    {
        FirstScene menu = Add<FirstScene>("Menu", null);
        menu.NextSceneName = "Game";
        // Fill creates BolumlerObject, so it has to run before that object is hidden.
        Fill(menu, menu.gameObject);
        menu.BolumlerObject.SetActive(false);
        AddLoadingScreen();
    }

    static void BuildLoader()
    {
        LoadingScreen2 loader = Add<LoadingScreen2>("Loader", null);
        loader.loadingScreen = Add("PanelLoading", loader.gameObject);
        Fill(loader, loader.loadingScreen);
        // These are the scene names the loader picks from; both are registered above.
        loader.Bolumler = new List<string> { "Farm", "Mill" };
    }

    static void BuildGame()
    {
        // Every manager component shares this one object, so a script that finds the Manager tag
        // reaches all of them.
        GameObject manager = Add("Manager", null, "Manager");
        AudioManager audio = manager.AddComponent<AudioManager>();
        Fill(audio, manager);
        // The volumes are set after Fill, which only touches object fields.
        audio.backgroundMusicVolume = 0.5f;
        audio.soundEffectsVolume = 0.8f;
        audio.walkEffectsVolume = 0.6f;
        manager.AddComponent<PrefManager>();
        manager.AddComponent<InputManager>().editorTest = EditorTest;
        manager.AddComponent<TimerCS>();
        // A rest of 1 minute makes TimerHorseWait count down from 60 seconds.
        manager.AddComponent<TimerHorseWait>().minutes = 1;
        GameManager game = manager.AddComponent<GameManager>();
        // The level list hides itself at the end of its Start, so it starts before GuiManager
        // opens it.
        LevelManager levels = manager.AddComponent<LevelManager>();
        GuiManager gui = manager.AddComponent<GuiManager>();
        ButtonScripts buttons = manager.AddComponent<ButtonScripts>();
        buttons.GameSceneName = "Game";
        buttons.FirstSceneName = "Game";
        manager.AddComponent<MarketManager>();
        manager.AddComponent<GameScene>();

        GameObject camera = AddCamera();
        // The camera gets three audio sources, and "show" lists the ones that are playing.
        for (int i = 0; i < 3; i++)
            camera.AddComponent<AudioSource>();
        camera.AddComponent<DeviceControl>();
        camera.AddComponent<AmplifyColorEffect>();

        AddLoadingScreen();
        // Panels come before prefabs and world objects; each builder fills fields of the
        // components made above.
        BuildPanels(gui, levels);
        BuildPrefabs(game);
        BuildWorld(game);
    }

    static void BuildPanels(GuiManager gui, LevelManager levels)
    {
        GameObject canvas = Add("Canvas", null);
        // Each public GameObject field of GuiManager gets a child of Canvas named after it with
        // its first letter upper-cased, for example panelUst becomes "PanelUst". Those are the
        // panel names that "show" prints.
        foreach (FieldInfo f in typeof(GuiManager).GetFields())
            if (f.FieldType == typeof(GameObject))
                f.SetValue(gui, Add(char.ToUpper(f.Name[0]) + f.Name.Substring(1), canvas));
        gui.panelMiniMap.AddComponent<NJGMap>();

        gui._PanelControls = new PanelControls();
        gui._PanelUst = new PanelUst();
        gui._PanelPause = new PanelPause();
        gui._PanelLoading = new PanelLoading();
        gui._PanelGameOver = new PanelGameOver();
        gui._PanelGiris = new PanelGiris();
        gui._PanelBolumler = new PanelBolumler();
        gui._PanelInfo = new PanelInfo();
        gui._PanelHorseSelect = new PanelHorseSelect();
        gui._PanelLevelCompleted = new PanelLevelCompleted();
        gui._PanelHorseWait = new PanelHorseWait();
        gui._PanelMarket = new PanelMarket();
        gui._PanelCoin = new PanelCoin();
        gui._PanelUyariYetersizAltin = new PanelUyariYetersizAltin();
        gui._PanelUyariAtArabasiYok = new PanelUyariAtArabasiYok();

        // The slider is made before Fill so Fill keeps it. Its maximum of 100 matches the
        // whole-number fatigue that "show" prints.
        gui._PanelUst.SliderYorgunluk = Add<Slider>("SliderYorgunluk", gui.panelUst);
        gui._PanelUst.SliderYorgunluk.maxValue = 100;
        Fill(gui._PanelUst, gui.panelUst);
        // Items 3 to 5 of the top bar start hidden.
        gui._PanelUst.item3.gameObject.SetActive(false);
        gui._PanelUst.item4.gameObject.SetActive(false);
        gui._PanelUst.item5.gameObject.SetActive(false);
        Fill(gui._PanelControls, gui.panelControls);
        // The direction sign starts hidden, so "show" leaves it out until a script shows it.
        gui._PanelControls.imgYon.gameObject.SetActive(false);
        Fill(gui._PanelPause, gui.panelPause);
        Fill(gui._PanelGameOver, gui.panelGameOver);
        Fill(gui._PanelGiris, gui.panelGiris);
        Fill(gui._PanelBolumler, gui.panelBolumler);
        Fill(gui._PanelInfo, gui.panelInfo);
        Fill(gui._PanelHorseSelect, gui.panelHorseSelect);
        Fill(gui._PanelLevelCompleted, gui.panelLevelCompleted);
        gui._PanelLevelCompleted.Buttons.SetActive(false);
        // The two tool names are made before Fill, which keeps them.
        gui._PanelHorseWait.ToolNames = Texts("ToolName", 2, gui.panelHorseWait);
        Fill(gui._PanelHorseWait, gui.panelHorseWait);
        gui._PanelHorseWait.panelKullan.SetActive(false);
        Fill(gui._PanelCoin, gui.panelCoin);
        Fill(gui._PanelUyariYetersizAltin, gui.panelUyariYetersizAltin);
        Fill(gui._PanelUyariAtArabasiYok, gui.panelUyariAtArabasiYok);

        PanelMarket market = gui._PanelMarket;
        market.btnRestoreEt = Add("btnRestoreEt", gui.panelMarket);
        market.btnRestoreEt.SetActive(false);
        // The market's own panelMarket is a child "panelMarketList" of the GuiManager's market
        // panel; the horse, cart and tool lists sit under it.
        market.panelMarket = Add("panelMarketList", gui.panelMarket);
        market.panelMarketHorses = Add("panelMarketHorses", market.panelMarket);
        market.panelMarketCarts = Add("panelMarketCarts", market.panelMarket);
        market.panelMarketTools = Add("panelMarketTools", market.panelMarket);
        market.BtnHorses = new List<GameObject>();
        market.BtnCarts = new List<GameObject>();
        market.HorseNames = new Text[HorseCount];
        market.CartNames = new Text[CartCount];
        // Horse buttons are BtnHorse0 to BtnHorse4, each with a HorseName text child; cart buttons
        // follow the same pattern with CartCount entries.
        for (int i = 0; i < HorseCount; i++)
        {
            market.BtnHorses.Add(Add("BtnHorse" + i, market.panelMarketHorses));
            market.HorseNames[i] = Add<Text>("HorseName" + i, market.BtnHorses[i]);
        }
        for (int i = 0; i < CartCount; i++)
        {
            market.BtnCarts.Add(Add("BtnCart" + i, market.panelMarketCarts));
            market.CartNames[i] = Add<Text>("CartName" + i, market.BtnCarts[i]);
        }
        market.ToolNames = Texts("ToolName", 5, market.panelMarketTools);
        // Fill runs last, so the lists and arrays set above are kept.
        Fill(market, gui.panelMarket);

        levels.Levels = new List<Button>();
        // Level buttons are numbered from 1, Btn1 to Btn5, each with an Image and a "Number" text.
        for (int i = 1; i <= LevelCount; i++)
        {
            Button btn = Add<Button>("Btn" + i, gui.panelBolumler);
            btn.gameObject.AddComponent<Image>();
            Add<Text>("Number", btn.gameObject);
            levels.Levels.Add(btn);
        }
        Fill(levels, gui.panelBolumler);
    }

    static void BuildPrefabs(GameManager game)
    {
        // Prefabs wait under an inactive parent, so they are never found nor updated.
        GameObject prefabs = Add("Prefabs", null);
        prefabs.SetActive(false);

        // Each horse entry starts at the origin with no rotation.
        game.horsePrebs = new HorseObject[HorseCount];
        for (int i = 0; i < HorseCount; i++)
        {
            GameObject horse = Add("Horse" + i, prefabs, "Horse");
            Horse h = horse.AddComponent<Horse>();
            horse.AddComponent<HorseControl>();
            horse.AddComponent<Rigidbody>();
            horse.AddComponent<Collider>();
            h.cargoJointPoints = new List<GameObject> { Add("JointLeft", horse), Add("JointRight", horse) };
            h.cargoJointPoints[0].transform.localPosition = new Vector3(-0.5f, 1, -1);
            // The two cargo joints sit 0.5 to each side, 1 up and 1 back from the horse.
            h.cargoJointPoints[1].transform.localPosition = new Vector3(0.5f, 1, -1);
            game.horsePrebs[i] = new HorseObject { HorsePrefab = horse, StartPosition = new Vector3(0, 0, 0), StartRotation = Vector3.zero };
        }

        // Both arrays are indexed by cart, so cart i goes with load i, which holds CargoLoads[i]
        // pieces.
        game.vehiclePrefabs = new VehicleObject[CartCount];
        game.cargoPrefabs = new CargoObject[CartCount];
        for (int i = 0; i < CartCount; i++)
        {
            GameObject cart = Add("Cart" + i, prefabs, "Vagoon");
            Vagoon v = cart.AddComponent<Vagoon>();
            cart.AddComponent<HingeJoint>();
            cart.AddComponent<Collider>();
            // The cart's total matches the number of pieces built into its load below.
            v.totalCargoCount = CargoLoads[i];
            v.ropes = new List<UltimateRope> { Add<UltimateRope>("RopeLeft", cart), Add<UltimateRope>("RopeRight", cart) };
            v.playerSeatPosition = Add("Seat", cart).transform;
            v.playerSeatPosition.localPosition = new Vector3(0, 1.5f, 0.5f);
            // The rider is tagged Player and sits on the seat, so he moves with the cart.
            GameObject rider = Add("Rider", v.playerSeatPosition.gameObject, "Player");
            LocomotionPlayer player = rider.AddComponent<LocomotionPlayer>();
            rider.AddComponent<Collider>();
            AddCameraTargets(player);
            // The cart starts 3 units behind the horse's start at the origin.
            game.vehiclePrefabs[i] = new VehicleObject { VehiclePrefab = cart, StartPosition = new Vector3(0, 0, -3), StartRotation = Vector3.zero };

            GameObject load = Add("Load" + i, prefabs);
            for (int c = 1; c <= CargoLoads[i]; c++)
            {
                GameObject cargo = Add("Cargo" + c, load);
                cargo.AddComponent<Cargo>();
                cargo.AddComponent<Collider>();
                // Pieces are spaced 0.3 apart starting from x -0.7, so the 3 pieces of cart 0 sit
                // at -0.7, -0.4 and -0.1.
                cargo.transform.localPosition = new Vector3(0.3f * c - 1, 0, 0);
            }
            // The load starts 1 unit above the cart's start.
            game.cargoPrefabs[i] = new CargoObject { CargoPrefab = load, StartPosition = new Vector3(0, 1, -3), StartRotation = Vector3.zero };
        }

        game.OneCargoPrefab = Add("Cargo", prefabs);
        game.OneCargoPrefab.AddComponent<Cargo>();
        game.OneCargoPrefab.AddComponent<Collider>();
    }

    // Behind, beside and above the rider.
    static void AddCameraTargets(LocomotionPlayer player)
    {
        player.cameraTargets = new List<Transform>();
        string[] names = { "CameraBehind", "CameraSide", "CameraTop" };
        // The offsets are local to the rider: behind at his own position, beside 3 to the right,
        // and above 4 up.
        Vector3[] places = { new Vector3(0, 0, 0), new Vector3(3, 0, 0), new Vector3(0, 4, 0) };
        for (int i = 0; i < names.Length; i++)
        {
            Transform t = Add(names[i], player.gameObject).transform;
            t.localPosition = places[i];
            player.cameraTargets.Add(t);
        }
    }

    static void BuildWorld(GameManager game)
    {
        game.horseSelectPoint = Add("HorseSelectPoint", null).transform;
        game.horseSelectPoint.position = new Vector3(50, 0, 50);
        // Turned 180 degrees, the select point faces -z. The camera point sits 6 units along -z
        // and 2 up, so it is in front of the horse.
        game.horseSelectPoint.rotation = Quaternion.Euler(0, 180, 0);
        game.horseSelectCameraPoint = Add("HorseSelectCameraPoint", null).transform;
        game.horseSelectCameraPoint.position = new Vector3(50, 2, 44);

        game.cargoArrivalPlaces = new List<GameObject>();
        // The list holds ArrivalPlace1 to ArrivalPlace5 at z 40, 80 and so on up to 200, so index
        // 0 belongs to level 1. Each is an inactive trigger.
        for (int i = 1; i <= LevelCount; i++)
        {
            GameObject place = Add("ArrivalPlace" + i, null, "ArrivalPlace");
            place.AddComponent<ArrivalPlace>();
            place.AddComponent<Collider>().isTrigger = true;
            place.transform.position = new Vector3(0, 0, 40 * i);
            place.SetActive(false);
            game.cargoArrivalPlaces.Add(place);
        }

        GameObject sun = Add("Sun", null);
        sun.AddComponent<Light>();
        sun.AddComponent<DayNight>();
        // LightControll takes the sun object itself as its sun.
        sun.AddComponent<LightControll>().sun = sun;
        // Two lamps share the name "Point light", at x 5 and 10, and start switched off.
        for (int i = 1; i <= 2; i++)
        {
            GameObject lamp = Add("Point light", null);
            lamp.transform.position = new Vector3(5 * i, 3, 10);
            lamp.AddComponent<Light>().enabled = false;
            lamp.AddComponent<LightFlickering>().smooth = 5;
        }

        string[] animals = { "Cow", "Sheep" };
        // The cow stands at x -10 and the sheep at x -15; iamACow is true only for the first.
        for (int i = 0; i < animals.Length; i++)
        {
            GameObject animal = Add(animals[i], null);
            animal.transform.position = new Vector3(-10 - 5 * i, 0, -10);
            animal.AddComponent<CharacterController>();
            animal.AddComponent<Animation>();
            animal.AddComponent<FSM>().iamACow = i == 0;
        }

        Add("Windmill sails", null).AddComponent<Samoflange>();
        // The visible "Wheel" is linked to a collider turning at 30 rpm. "show" prints the wheel's
        // position.
        WheelCollider wheelCollider = Add<WheelCollider>("Wheel collider", null);
        wheelCollider.transform.position = new Vector3(8, 0.6f, 0);
        wheelCollider.rpm = 30;
        Add<WheelAlignment>("Wheel", null).CorrespondingCollider = wheelCollider;
        Add("Water", null).AddComponent<Water>();
        // The names come from the enum values, as in YonLeft and YonPark; each sign is tagged Yon.
        foreach (Yons yon in new[] { Yons.Left, Yons.Right, Yons.Straight, Yons.Park })
        {
            GameObject sign = Add("Yon" + yon, null, "Yon");
            sign.AddComponent<Yon>().yon = yon;
        }

        Add<UILabel>("LblTime", null);
        Add("Countdown", null).AddComponent<CountdownTimer>();
        // The root's name starts with "UI Root", so "show" prints its buttons. Each button's
        // "Label" is shown under the button's name.
        GameObject ngui = Add("UI Root (NGUI)", null);
        foreach (string button in new[] { "btnResume", "btnRetry", "btnMainMenu" })
            Add<UILabel>("Label", Add(button, ngui));
        Text title = Add<Text>("Title", null);
        title.text = "Horse Cart";
        // "show" reads this Gradient's colours on a test quad.
        title.gameObject.AddComponent<Gradient>();
    }
}
