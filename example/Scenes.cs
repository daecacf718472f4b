// Builds each scene in code, in place of the engine's scene files, as a scene load would: each root is
// built inactive, wired, then activated. The example and the tests both start the game through it.
using System.Collections.Generic;
using Assets.Code.Model;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The list holds six names, but Build has no case for "1_SplashScreen" or "5_GameChoice", so
    /// loading either one loads empty.
    /// </summary>
    public static readonly string[] BuildList = { "1_SplashScreen", "2_MainMenu", "3_IntroScene", "5_GameChoice", "5_LoadingScene", "6_GameScene" };

    /// <summary>
    /// Starts afresh on the platform, with the data folder: the kept managers, then the title menu.
    /// </summary>
    public static void Start(RuntimePlatform platform, string dataPath)
    {
        // Host.Reset comes before any object is made, so a new Start begins afresh with the given
        // data folder.
        Host.Reset(dataPath);
        Host.Platform = platform;
        Host.BuildList = BuildList;
        // Later scene loads through Host call Build back. The title menu, though, is built
        // directly here, with CurrentScene set by hand.
        Host.SceneBuilder = Build;
        // The managers come before any scene, since GameScene reads
        // GameplayManager.Instance.Player while it builds.
        Managers();
        Host.CurrentScene = "2_MainMenu";
        Build(Host.CurrentScene);
    }

    public static void Build(string scene)
    {
        switch (scene)
        {
            case "2_MainMenu": MainMenuScene(); break;
            case "3_IntroScene": IntroScene(); break;
            case "5_LoadingScene": LoadingScene(); break;
            case "6_GameScene": GameScene(); break;
            // An unknown name builds nothing and only prints a note.
            default: Host.Print("No scene is built for " + scene + ": it loads empty."); break;
        }
    }

    /// <summary>
    /// A root starts inactive. Every child added under it is then inactive in the hierarchy until
    /// the root is activated at the end of its scene method, after all fields are set.
    /// </summary>
    private static GameObject Root(string name)
    {
        var root = new GameObject(name);
        root.SetActive(false);
        return root;
    }

    /// <summary>
    /// The position is relative to the parent. Width and height become the RectTransform's
    /// sizeDelta, zero by default. The cast expects every object made here to have a RectTransform.
    /// </summary>
    private static GameObject Child(GameObject parent, string name, float x = 0f, float y = 0f, float width = 0f, float height = 0f)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        child.transform.localPosition = new Vector3(x, y, 0f);
        ((RectTransform)child.transform).sizeDelta = new Vector2(width, height);
        return child;
    }

    /// <summary>
    /// A fresh child named name is made for each call, holding one new component of type T.
    /// </summary>
    private static T Add<T>(GameObject parent, string name) where T : Component
    {
        return Child(parent, name).AddComponent<T>();
    }

    /// <summary>A text whose label follows the language when a key is given.</summary>
    private static Text Label(GameObject parent, string name, string key = null)
    {
        Text text = Add<Text>(parent, name);
        if (key != null)
        {
            // Without a key the text stays as set and no LanguageDictionaryItem is added.
            text.gameObject.AddComponent<LanguageDictionaryItem>().Key = key;
        }
        return text;
    }

    private static Button LabelledButton(GameObject parent, string name, string key)
    {
        Button button = Add<Button>(parent, name);
        // The button's own Image is its target graphic, and its text sits on a child named
        // "Label". A null key leaves that label unlocalized.
        button.targetGraphic = button.gameObject.AddComponent<Image>();
        Label(button.gameObject, "Label", key);
        return button;
    }

    private static GameObject OnPlatform(GameObject parent, string name, EnableOnPlatform.Platform platform)
    {
        GameObject child = Child(parent, name);
        // The new child is enabled or disabled by EnableOnPlatform according to this platform,
        // along with everything built under it.
        child.AddComponent<EnableOnPlatform>().ActiveOnPlatform = platform;
        return child;
    }

    /// <summary>
    /// The managers kept across scene loads: GameplayManager keeps their root.
    /// </summary>
    private static void Managers()
    {
        // Every manager sits on this one root or its children, and the root is activated only at
        // the end of this method.
        GameObject root = Root("Managers");
        GameplayManager gameplay = root.AddComponent<GameplayManager>();
        // All three gauges start at 60.
        gameplay.Player = new Player { Fuel = 60, Oxygen = 60, Hull = 60, TelescopeRange = 300f, SpaceFolderRange = 200f };
        // The player starts knowing "star", the first of the eight words added to Data below.
        gameplay.Player.ListKnownWords.Add("star");
        gameplay.Parameters = ScriptableObject.CreateInstance<Parameters>();
        gameplay.Parameters.Version = "1.0.0";
        gameplay.Parameters.Language = Language.en;
        gameplay.Parameters.MusicVolume = 0.8f;
        gameplay.Parameters.SoundVolume = 0.8f;
        gameplay.Parameters.IsFullScreen = true;

        Data data = root.AddComponent<Data>();
        data.Achievements = new List<Achievement>
        {
            new Achievement { Type = AchievementType.ScanAPlanet, GoogleID = "achievement_scan_a_planet" },
            new Achievement { Type = AchievementType.DismantleSpaceFolder, GoogleID = "achievement_dismantle_space_folder" }
        };
        foreach (string word in new[] { "star", "planet", "ship", "water", "life", "friend", "danger", "omega" })
        {
            data.Words.Add(new Word { Human = word });
        }
        // Three AlienRace objects are added with default fields.
        data.AlienRaces = new List<AlienRace> { new AlienRace(), new AlienRace(), new AlienRace() };
        GameObject resources = Child(root, "Resources");
        // One Resource child is made per ResourceType value, in enum order, named after the value.
        // Its sprites are named from the type, so Hydrogen gets "HydrogenIcon",
        // "HydrogenIconBuild" and "HydrogenIconMaintenance".
        foreach (ResourceType type in System.Enum.GetValues(typeof(ResourceType)))
        {
            Resource resource = Add<Resource>(resources, type.ToString());
            resource.Type = type;
            resource.Icon = new Sprite(type + "Icon");
            resource.IconBuild = new Sprite(type + "IconBuild");
            resource.IconMaintenance = new Sprite(type + "IconMaintenance");
            data.Resources.Add(resource);
        }

        root.AddComponent<LanguageDictionary>();
        root.AddComponent<SaveManager>();
        root.AddComponent<PopupManager>();
        // Music and sounds use two separate AudioSource children, "Music" and "Sound".
        root.AddComponent<Audio>().CurrentAudioSource = Add<AudioSource>(root, "Music");
        SoundReference sound = root.AddComponent<SoundReference>();
        sound.AudioSource = Add<AudioSource>(root, "Sound");
        sound.ButtonPush = new AudioClip("ButtonPush");
        // The field keeps its name Dismontle; its clip is named "Dismantle".
        sound.Dismontle = new AudioClip("Dismantle");
        sound.Fuel = new AudioClip("Fuel");
        sound.Oxygen = new AudioClip("Oxygen");
        sound.Hull = new AudioClip("Hull");
        root.AddComponent<AchievementManager>();
        root.AddComponent<AnalyticsManager>();
        // The two store managers sit on children gated by EnableOnPlatform, so only the matching
        // platform keeps its manager's object enabled.
        OnPlatform(root, "GooglePlayGames", EnableOnPlatform.Platform.Android).AddComponent<Android_GooglePlayGamesManager>();
        OnPlatform(root, "GameCenter", EnableOnPlatform.Platform.iOS).AddComponent<IOS_GameCenterManager>();
        // Main may overwrite this identifier after Start returns.
        root.AddComponent<BundleIdentificator>().bundleIdentifier = "com.example.spacegame";
        root.AddComponent<RenderingReference>().RenderingData = new RenderingData
        {
            FontSizeMobile = 32, FontSizeComputer = 24,
            Red = Color.red, Green = Color.green,
            ColorNoProblem = Color.green, ColorWarning = Color.yellow, ColorProblem = Color.red
        };
        root.AddComponent<DebugMode>();
        root.AddComponent<FPSDisplay>();
        root.SetActive(true);
    }

    /// <summary>
    /// The title menu: MainMenu on a root of its own (it keeps itself across loads), first, so that it
    /// loads the language before the labels start; the canvas with its buttons, popups and the fade.
    /// </summary>
    private static void MainMenuScene()
    {
        // MainMenu gets a root of its own, apart from the canvas that holds its buttons and
        // popups.
        GameObject menuRoot = Root("MainMenu");
        GameObject canvas = Root("Canvas");
        // The canvas is centred at (960, 540) with a size of 1920 by 1080, the same layout
        // GameScene gives its canvas.
        canvas.transform.localPosition = new Vector3(960f, 540f, 0f);
        ((RectTransform)canvas.transform).sizeDelta = new Vector2(1920f, 1080f);
        MainMenu menu = menuRoot.AddComponent<MainMenu>();
        menu.TitleMusic = new AudioClip("TitleMusic");
        menu.ui = new MainMenu.UI();

        GameObject pc = OnPlatform(canvas, "PC", EnableOnPlatform.Platform.PC);
        GameObject mobile = OnPlatform(canvas, "Mobile", EnableOnPlatform.Platform.Mobile);
        // The menu keeps only the two Continue buttons. The other buttons are made identically
        // under both the PC and the Mobile panel, so each of their names occurs twice.
        menu.ui.ContinueButtonPC = LabelledButton(pc, "Continue", "continue");
        menu.ui.ContinueButtonMobile = LabelledButton(mobile, "Continue", "continue");
        foreach (GameObject panel in new[] { pc, mobile })
        {
            LabelledButton(panel, "NewGame", "newGame");
            LabelledButton(panel, "QuickGame", "quickGame");
            LabelledButton(panel, "Options", "options");
            LabelledButton(panel, "Credits", "credits");
            LabelledButton(panel, "Quit", "quit");
        }
        // The store buttons get null keys, so their labels are not localized.
        LabelledButton(OnPlatform(canvas, "IOS", EnableOnPlatform.Platform.iOS), "GameCenter", null);
        LabelledButton(OnPlatform(canvas, "Android", EnableOnPlatform.Platform.Android), "GooglePlayGames", null);
        OnPlatform(canvas, "GameService", EnableOnPlatform.Platform.GooglePlayGameService);
        menu.ui.BuildNumber = Label(canvas, "BuildNumber");

        // OptionsPanel is under the Mobile panel, so it follows that panel's platform gate.
        menu.ui.OptionsPanel = Add<Popup>(mobile, "OptionsPanel");

        PopupOptions options = Add<PopupOptions>(canvas, "PopupOptions");
        options.ui = new PopupOptions.UI
        {
            ResolutionText = Label(options.gameObject, "Resolution"),
            QualityText = Label(options.gameObject, "Quality"),
            LanguageText = Label(options.gameObject, "Language"),
            ButtonMusic = Add<Image>(options.gameObject, "Music"),
            ButtonSound = Add<Image>(options.gameObject, "Sound"),
            MusicSlider = Add<Slider>(options.gameObject, "MusicSlider"),
            SoundSlider = Add<Slider>(options.gameObject, "SoundSlider"),
            FullScreenChek = Add<Image>(options.gameObject, "FullScreen"),
            SkipTravelAnimationCheck = Add<Image>(options.gameObject, "SkipTravelAnimation")
        };
        // Both sliders call the options' volume setters whenever their value changes, including
        // when a command sets the value.
        options.ui.MusicSlider.onValueChanged.AddListener(options.SetMusicVolume);
        options.ui.SoundSlider.onValueChanged.AddListener(options.SetSoundVolume);
        options.MusicOn = new Sprite("MusicOn");
        options.MusicOff = new Sprite("MusicOff");
        options.SoundOn = new Sprite("SoundOn");
        options.SoundOff = new Sprite("SoundOff");
        options.CheckOn = Color.green;
        options.CheckOff = Color.gray;
        options.screenCleaner = Child(canvas, "ScreenCleaner");
        // The screen cleaner starts hidden.
        options.screenCleaner.SetActive(false);
        menu.ui.PopupOptions = options;

        PopupNewGame newGame = Add<PopupNewGame>(canvas, "PopupNewGame");
        newGame.ui = new PopupNewGame.UI
        {
            DifficultyText = Label(newGame.gameObject, "Difficulty"),
            TutoCheck = Add<Image>(newGame.gameObject, "Tutorial"),
            CemetryCheck = Add<Image>(newGame.gameObject, "CemeteryGates"),
            TwilightCheck = Add<Image>(newGame.gameObject, "StellarTwilight")
        };
        newGame.CheckOn = Color.green;
        newGame.CheckOff = Color.gray;
        menu.ui.PopupNewGame = newGame;

        menu.ui.PopupConfirmAction = Confirm(canvas);
        menu.ui.PopupCredits = Add<Popup>(canvas, "PopupCredits");
        menu.ui.FadeToBlack = Fade(canvas);
        canvas.SetActive(true);
        menuRoot.SetActive(true);
    }

    private static PopupConfirm Confirm(GameObject parent)
    {
        PopupConfirm confirm = Add<PopupConfirm>(parent, "PopupConfirm");
        confirm.Message = Label(confirm.gameObject, "Message");
        return confirm;
    }

    /// <summary>The fade: both of its clips end in LoadNextScreen.</summary>
    private static FadeToBlack Fade(GameObject parent)
    {
        FadeToBlack fade = Add<FadeToBlack>(parent, "FadeToBlack");
        // The Animator is on the same object as FadeToBlack, the object whose component receives
        // the LoadNextScreen call when either clip ends.
        Animator animator = fade.gameObject.AddComponent<Animator>();
        animator.OnClipEnd("FadeToBlack", "LoadNextScreen");
        animator.OnClipEnd("FadeOutWhite", "LoadNextScreen");
        fade.ui = new FadeToBlack.UI { Animator = animator };
        return fade;
    }

    /// <summary>The intro: its messages on PC, the movie on mobile.</summary>
    private static void IntroScene()
    {
        GameObject canvas = Root("IntroCanvas");
        IntroSceneCanvas intro = canvas.AddComponent<IntroSceneCanvas>();
        intro.Message = Label(canvas, "Message");
        // The messages use these three keys, in this order.
        intro.MessageKeys = new[] { "intro1", "intro2", "intro3" };
        // The "Next" tooltip with IntroTooltip is built under a PC-only child; the video child
        // below is mobile-only.
        Label(OnPlatform(canvas, "Tooltip", EnableOnPlatform.Platform.PC), "Next").gameObject.AddComponent<IntroTooltip>();
        OnPlatform(canvas, "Video", EnableOnPlatform.Platform.Mobile).AddComponent<IntroSceneVideoMobile>().TitleMusic = new AudioClip("TitleMusic");
        canvas.SetActive(true);
    }

    private static void LoadingScene()
    {
        GameObject canvas = Root("LoadingCanvas");
        canvas.AddComponent<LoadingScene>();
        Label(canvas, "Loading", "loading");
        canvas.SetActive(true);
    }

    /// <summary>Places an object at a world position: the game camera maps it to the same screen pixel.</summary>
    private static GameObject At(GameObject g, float x, float y)
    {
        // This sets the world position, unlike Child, which sets a position relative to the
        // parent.
        g.transform.position = new Vector3(x, y, 0f);
        return g;
    }

    private static T Slot<T>(GameObject parent, string name, int index, float x, float y) where T : EmptySlot
    {
        // Each slot is 80 by 80 with a collider of radius 40, half its width, so the circle fits
        // inside the square. A Button with the slot's own Image as its graphic is added to it.
        T slot = At(Child(parent, name, 0f, 0f, 80f, 80f), x, y).AddComponent<T>();
        slot.Index = index;
        slot.gameObject.AddComponent<CircleCollider2D>().radius = 40f;
        slot.Button = slot.gameObject.AddComponent<Button>();
        slot.Button.targetGraphic = slot.gameObject.AddComponent<Image>();
        return slot;
    }

    private static ResourceItem Stack(ResourceItem prefab, EmptySlot slot, ResourceType type, int tons)
    {
        // Each stack is a clone of the prefab, named after its slot, for example "Slot1Stack". It
        // is placed under the slot at the slot's own position before Init receives the slot, type
        // and tons.
        ResourceItem item = Object.Instantiate(prefab);
        item.name = slot.name + "Stack";
        item.transform.SetParent(slot.transform);
        item.transform.localPosition = Vector3.zero;
        item.Init(slot, type, tons);
        return item;
    }

    private static TechnologyItem Technology(EmptySlot slot, TechnologyType type, bool working, TechnologyResource[] toRepair, TechnologyResource[] toScavenge)
    {
        // The item and its slot are linked both ways: ParentSlot points to the slot and slot.Item
        // to the item. IndexSlot copies the slot's Index. The cost arrays are copied into new
        // lists.
        TechnologyItem item = Add<TechnologyItem>(slot.gameObject, type.ToString());
        item.Technology = new Technology { Type = type, ToRepair = new List<TechnologyResource>(toRepair), ToScavenge = new List<TechnologyResource>(toScavenge) };
        item.IsWorking = working;
        item.ParentSlot = slot;
        item.IndexSlot = slot.Index;
        slot.Item = item;
        return item;
    }

    private static TechnologyResource Cost(ResourceType type, int quantity)
    {
        return new TechnologyResource { ResourceType = type, Quantity = quantity };
    }

    private static ContextualMenu Menu(GameObject canvas, string name, float height)
    {
        // Every contextual menu is 240 wide with its own height. Its Animator calls Hide when the
        // "Hide" clip ends. It starts inactive with empty UI holders, which callers replace.
        ContextualMenu menu = Add<ContextualMenu>(canvas, name);
        ((RectTransform)menu.transform).sizeDelta = new Vector2(240f, height);
        menu.Animator = menu.gameObject.AddComponent<Animator>();
        menu.Animator.OnClipEnd("Hide", "Hide");
        menu.uiResource = new ContextualMenu.UIResource();
        menu.uiTechnology = new ContextualMenu.UITechnology();
        menu.gameObject.SetActive(false);
        return menu;
    }

    private static Image[] Images(GameObject parent, string name)
    {
        // Exactly two icons are made, named name + "0" and name + "1".
        return new[] { Add<Image>(parent, name + "0"), Add<Image>(parent, name + "1") };
    }

    private static Text[] Texts(Image[] icons)
    {
        // Each icon gets one "Quantity" label, so the text at an index belongs to the icon at the
        // same index.
        return new[] { Label(icons[0].gameObject, "Quantity"), Label(icons[1].gameObject, "Quantity") };
    }

    /// <summary>
    /// The ship's view: cameras, the cargo grid with its stacks and technologies, the maintenance
    /// slots, a cargo slot outside the ship, the contextual menus and popups, the star map, the
    /// alien dictionary, the tutorial and the small components.
    /// </summary>
    private static void GameScene()
    {
        // The camera is at (960, 540) with an orthographic size of 540, half of 1080. On a 1920 by
        // 1080 screen it then shows world x 0 to 1920 and y 0 to 1080, so the world point (400,
        // 700) given by At lands on screen pixel (400, 700).
        GameObject mainCamera = Root("Main Camera");
        mainCamera.tag = "MainCamera";
        mainCamera.transform.position = new Vector3(960f, 540f, -10f);
        Camera guiCamera = mainCamera.AddComponent<Camera>();
        guiCamera.orthographic = true;
        guiCamera.orthographicSize = 540f;

        GameObject starsCamera = Root("StarsCamera");
        // The star camera stands apart at z −1000, with ShowLines on.
        starsCamera.transform.position = new Vector3(0f, 0f, -1000f);
        starsCamera.AddComponent<Camera>();
        starsCamera.AddComponent<CameraStars>().ShowLines = true;
        Player player = GameplayManager.Instance.Player;
        // A planet with an artifact is selected. It holds 25 tons of Hydrogen, 0 of Iron and 7 of
        // Carbon.
        player.CurrentStarPosition = new Vector3(100f, 50f, 0f);
        var planet = new Assets.Code.Model.SolarSystem.PlanetInfo { HasArtifact = true };
        planet.ListResourceQuantity.Add(new ResourceQuantity { ResourceType = ResourceType.Hydrogen, Tons = 25 });
        planet.ListResourceQuantity.Add(new ResourceQuantity { ResourceType = ResourceType.Iron, Tons = 0 });
        planet.ListResourceQuantity.Add(new ResourceQuantity { ResourceType = ResourceType.Carbon, Tons = 7 });
        player.SelectedSpatialObjectInfo = planet;

        GameObject alien = Root("AlienDictionnary");
        alien.AddComponent<AlienDictionnary>();

        GameObject canvas = Root("GameCanvas");
        canvas.transform.localPosition = new Vector3(960f, 540f, 0f);
        ((RectTransform)canvas.transform).sizeDelta = new Vector2(1920f, 1080f);
        View view = canvas.AddComponent<View>();
        view.Canvas = canvas;
        view.CameraGUI = guiCamera;

        GameObject panel = Child(canvas, "SpaceShipPanel");
        view.SpaceShipPanelView = panel.transform;
        SpaceShipView shipView = Add<SpaceShipView>(panel, "SpaceShipView");
        view.SpaceShipView = shipView;
        // The ship view is the current view at the start.
        view.CurrentView = shipView.transform;
        foreach (SpaceShipResourceType gauge in new[] { SpaceShipResourceType.Fuel, SpaceShipResourceType.Oxygen, SpaceShipResourceType.Hull })
        {
            // The three maintenance slots all have index 0 and sit at x 1000, 100 apart in y: a
            // gauge whose enum value is 1 is at y 600.
            MaintenanceSlot slot = Slot<MaintenanceSlot>(shipView.gameObject, gauge + "Slot", 0, 1000f, 700f - 100f * (int)gauge);
            slot.SpaceShipResource = gauge;
            slot.ui = new MaintenanceSlot.UI
            {
                ArrowAnimator = Add<Animator>(slot.gameObject, "Arrow"),
                FullAnimator = Add<Animator>(slot.gameObject, "Full"),
                ResourceIcons = new Image[0]
            };
            shipView.ui.ListMaintenanceSlot.Add(slot);
        }

        GameObject prefab = new GameObject("ResourceItem");
        // The prefab is made an asset before components are added; stacks are clones of it made by
        // Stack.
        Host.MakeAsset(prefab);
        ResourceItem resourceItem = prefab.AddComponent<ResourceItem>();
        resourceItem.Speed = 1000f;
        prefab.AddComponent<CircleCollider2D>().radius = 30f;
        resourceItem.ui = new ResourceItem.UI { ResourceItemIcon = prefab.AddComponent<Image>(), Text = Label(prefab, "Tons"), DropIcon = Add<Image>(prefab, "DropIcon") };
        // The drop icon starts hidden on the prefab, and so on every clone.
        resourceItem.ui.DropIcon.gameObject.SetActive(false);
        var brokenPrefab = new GameObject("BrokenSlotItem");
        Host.MakeAsset(brokenPrefab);

        SpaceShip ship = Add<SpaceShip>(shipView.gameObject, "SpaceShip");
        shipView.SpaceShip = ship;
        ship.ResourceItemPrefab = resourceItem;
        ship.BrokenSlotItemPrefab = brokenPrefab.AddComponent<BrokenSlotItem>();
        // Hydrogen and Helium both refill fuel, at 2 and 1 units; Oxygen refills oxygen at 2, and
        // Iron refills the hull at 3.
        ship.ListResourceMaintenance = new List<ResourceMaintenance>
        {
            new ResourceMaintenance { Resource = ResourceType.Hydrogen, Maintenance = SpaceShipResourceType.Fuel, Unit = 2 },
            new ResourceMaintenance { Resource = ResourceType.Helium, Maintenance = SpaceShipResourceType.Fuel, Unit = 1 },
            new ResourceMaintenance { Resource = ResourceType.Oxygen, Maintenance = SpaceShipResourceType.Oxygen, Unit = 2 },
            new ResourceMaintenance { Resource = ResourceType.Iron, Maintenance = SpaceShipResourceType.Hull, Unit = 3 }
        };
        GameObject grid = Child(ship.gameObject, "Grid");
        var slots = new List<EmptySlot>();
        // The twelve slots form 4 columns by 3 rows, indexed from 1. For i = 5 the slot is Slot6,
        // with Index 6, IndexX 1 and IndexY 1, at (500, 600).
        for (int i = 0; i < 12; i++)
        {
            EmptySlot slot = Slot<EmptySlot>(grid, "Slot" + (i + 1), i + 1, 400f + 100f * (i % 4), 700f - 100f * (i / 4));
            slot.IndexX = i % 4;
            slot.IndexY = i / 4;
            slots.Add(slot);
        }
        // The caravan slot, Index 13 at (800, 600), is made after this list is copied, so
        // ListEmptySlot holds only the twelve grid slots.
        ship.ui.ListEmptySlot = new List<EmptySlot>(slots);
        EmptySlot caravan = Slot<EmptySlot>(grid, "CaravanSlot", 13, 800f, 600f);
        // Slot1 to Slot6 get stacks, two of them Hydrogen with 12 and 15 tons.
        Stack(resourceItem, slots[0], ResourceType.Hydrogen, 12);
        Stack(resourceItem, slots[1], ResourceType.Hydrogen, 15);
        Stack(resourceItem, slots[2], ResourceType.Iron, 10);
        Stack(resourceItem, slots[3], ResourceType.Oxygen, 20);
        Stack(resourceItem, slots[4], ResourceType.Omega, 2);
        Stack(resourceItem, slots[5], ResourceType.Carbon, 5);
        // Slot7 holds a broken SpaceFolder. Repairing it costs Iron 5 and Carbon 3, and scavenging
        // it gives Iron 4 and Helium 6. Slot8 holds a broken Embryo with no repair cost.
        Technology(slots[6], TechnologyType.SpaceFolder, false, new[] { Cost(ResourceType.Iron, 5), Cost(ResourceType.Carbon, 3) }, new[] { Cost(ResourceType.Iron, 4), Cost(ResourceType.Helium, 6) });
        Technology(slots[7], TechnologyType.Embryo, false, new TechnologyResource[0], new[] { Cost(ResourceType.Carbon, 2) });
        // Slot9 and the caravan slot get broken-slot items; Slot10 to Slot12 stay empty.
        Object.Instantiate(ship.BrokenSlotItemPrefab).Init(slots[8]);
        Object.Instantiate(ship.BrokenSlotItemPrefab).Init(caravan);

        GameObject cargo = Child(canvas, "Cargo");
        // The cargo area sits under the canvas, outside the ship. It holds one slot, Index 1 at
        // (400, 300), with 8 tons of Helium.
        Stack(resourceItem, Slot<EmptySlot>(Child(cargo, "CargoGrid"), "CargoSlot", 1, 400f, 300f), ResourceType.Helium, 8);

        view.SpaceShipMovingResourceItemView = Child(canvas, "MovingItems").transform;

        ContextualMenu resourceMenu = Menu(canvas, "ContextualResourceMenu", 160f);
        foreach (string button in new[] { "UseFuel", "UseOxygen", "UseHull", "SendToCargo", "Split" })
        {
            // Each label's key is its name with the first letter lowered, so "UseFuel" gets
            // "useFuel".
            Label(resourceMenu.gameObject, button, char.ToLowerInvariant(button[0]) + button.Substring(1));
        }
        // GetChild 0 to 4 follow the order the loop created the labels in, so each index matches
        // its button.
        resourceMenu.uiResource = new ContextualMenu.UIResource
        {
            UseFuelButton = (RectTransform)resourceMenu.transform.GetChild(0),
            UseOxygenButton = (RectTransform)resourceMenu.transform.GetChild(1),
            UseHullButton = (RectTransform)resourceMenu.transform.GetChild(2),
            SendToCargoButton = (RectTransform)resourceMenu.transform.GetChild(3),
            SplitButton = (RectTransform)resourceMenu.transform.GetChild(4),
            CanvasGroup = resourceMenu.gameObject.AddComponent<CanvasGroup>()
        };
        view.ContextuelResourceMenu = resourceMenu;

        ContextualMenu technologyMenu = Menu(canvas, "ContextualTechnologyMenu", 0f);
        GameObject repair = Label(technologyMenu.gameObject, "Repair", "repair").gameObject;
        GameObject repairOmega = Label(technologyMenu.gameObject, "RepairOmega", "repairOmega").gameObject;
        repairOmega.AddComponent<SizeFitter>();
        // Under RepairOmega, a 40 by 40 icon sits at its origin and a 120 by 40 text sits 60 to
        // the right.
        Child(repairOmega, "OmegaIcon", 0f, 0f, 40f, 40f).AddComponent<Image>().sprite = new Sprite("OmegaIconBuild");
        Label(Child(repairOmega, "Text", 60f, 0f, 120f, 40f), "Label", "repairOmega");
        Image[] repairIcons = Images(repair, "Icon");
        Image[] dismantleIcons = Images(Label(technologyMenu.gameObject, "Dismantle", "dismantle").gameObject, "Icon");
        Label(technologyMenu.gameObject, "Informations", "informations");
        technologyMenu.uiTechnology = new ContextualMenu.UITechnology
        {
            RepairButton = (RectTransform)repair.transform,
            RepairOmegaButton = (RectTransform)repairOmega.transform,
            ResourceRepairIcon = repairIcons,
            ResourceRepairText = Texts(repairIcons),
            ResourceDismantleIcon = dismantleIcons,
            ResourceDismantleText = Texts(dismantleIcons),
            CanvasGroup = technologyMenu.gameObject.AddComponent<CanvasGroup>()
        };
        view.ContextuelTechnologyMenu = technologyMenu;

        view.PopupTechnologyOptions = Add<PopupTechnologyOptions>(canvas, "PopupTechnologyOptions");
        view.PopupTechnology = Add<PopupTechnology>(canvas, "PopupTechnology");
        view.PopupConfirm = Confirm(canvas);
        shipView.ui.PopupRepairSlot = Add<Popup>(canvas, "PopupRepairSlot");
        shipView.ui.PopupDrop = Add<Popup>(canvas, "PopupDrop");
        shipView.ui.PopupSplitOrDrop = Add<Popup>(canvas, "PopupSplitOrDrop");

        PopupGeoScan scan = Add<PopupGeoScan>(canvas, "PopupGeoScan");
        scan.ui = new PopupGeoScan.UI { ResourceIcon = new List<Image>(), ResourceValue = new List<Text>(), PanelAnomaly = (RectTransform)Label(scan.gameObject, "Anomaly", "anomaly").transform };
        // The geo scan gets four icon and value pairs, Resource0 to Resource3, at matching list
        // indexes.
        for (int i = 0; i < 4; i++)
        {
            Image icon = Add<Image>(scan.gameObject, "Resource" + i);
            scan.ui.ResourceIcon.Add(icon);
            scan.ui.ResourceValue.Add(Label(icon.gameObject, "Value"));
        }

        PopupProbe probe = Add<PopupProbe>(canvas, "PopupProbe");
        probe.ui = new PopupProbe.UI { Slider = Add<Slider>(probe.gameObject, "Slider"), Description = Label(probe.gameObject, "Description"), FuelText = Label(probe.gameObject, "Fuel"), SlideBar = Add<Image>(probe.gameObject, "SlideBar") };
        // The range and the starting value 5 are set before the listener is added, so setting them
        // does not call Slider_ValueChanged.
        probe.ui.Slider.minValue = 1f;
        probe.ui.Slider.maxValue = 10f;
        probe.ui.Slider.value = 5f;
        probe.ui.Slider.onValueChanged.AddListener(probe.Slider_ValueChanged);

        TutorialView tutorial = Add<TutorialView>(canvas, "Tutorial");
        tutorial.Message = Label(tutorial.gameObject, "Message");
        // The tutorial is shown or hidden by IsPlayingTutorial as it stands when the scene is
        // built.
        tutorial.gameObject.SetActive(player.IsPlayingTutorial);

        Image easyHint = Add<Image>(canvas, "EasyHint");
        easyHint.gameObject.AddComponent<EnableOnEasy>().compo = easyHint;
        Label(canvas, "Title", "geoScan").gameObject.AddComponent<FontAdapter>();
        Add<LayerSelection>(canvas, "Planet").LayerName = "Planets";
        Add<IgnoreRaycast>(canvas, "Overlay").IsBlocking = false;
        GameObject help = Label(canvas, "Help", "tutorial").gameObject;
        // HelpButton is given the Help label as its target.
        Add<ToggleGameObject>(canvas, "HelpButton").target = help;
        Add<EnableOnlyForWSA>(canvas, "StoreOnly");

        // The four roots are activated last, in this order, after every field is set.
        foreach (GameObject root in new[] { mainCamera, starsCamera, alien, canvas })
        {
            root.SetActive(true);
        }
    }
}
