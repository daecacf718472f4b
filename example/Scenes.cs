// Builds each scene in code, in place of the engine's scene files, as a scene load would: each root is
// built inactive, wired, then activated. The example and the tests both start the game through it.
using System.Collections.Generic;
using Assets.Code.Model;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static readonly string[] BuildList = { "1_SplashScreen", "2_MainMenu", "3_IntroScene", "5_GameChoice", "5_LoadingScene", "6_GameScene" };

    /// <summary>
    /// Starts afresh on the platform, with the data folder: the kept managers, then the title menu.
    /// </summary>
    public static void Start(RuntimePlatform platform, string dataPath)
    {
        Host.Reset(dataPath);
        Host.Platform = platform;
        Host.BuildList = BuildList;
        Host.SceneBuilder = Build;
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
            default: Host.Print("No scene is built for " + scene + ": it loads empty."); break;
        }
    }

    private static GameObject Root(string name)
    {
        var root = new GameObject(name);
        root.SetActive(false);
        return root;
    }

    private static GameObject Child(GameObject parent, string name, float x = 0f, float y = 0f, float width = 0f, float height = 0f)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        child.transform.localPosition = new Vector3(x, y, 0f);
        ((RectTransform)child.transform).sizeDelta = new Vector2(width, height);
        return child;
    }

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
            text.gameObject.AddComponent<LanguageDictionaryItem>().Key = key;
        }
        return text;
    }

    private static Button LabelledButton(GameObject parent, string name, string key)
    {
        Button button = Add<Button>(parent, name);
        button.targetGraphic = button.gameObject.AddComponent<Image>();
        Label(button.gameObject, "Label", key);
        return button;
    }

    private static GameObject OnPlatform(GameObject parent, string name, EnableOnPlatform.Platform platform)
    {
        GameObject child = Child(parent, name);
        child.AddComponent<EnableOnPlatform>().ActiveOnPlatform = platform;
        return child;
    }

    private static T Popup<T>(GameObject parent, string name) where T : Popup
    {
        return Add<T>(parent, name);
    }

    private static Slider NewSlider(GameObject parent, string name)
    {
        Slider slider = Add<Slider>(parent, name);
        slider.minValue = 0f;
        slider.maxValue = 1f;
        return slider;
    }

    /// <summary>
    /// The managers kept across scene loads: GameplayManager keeps their root.
    /// </summary>
    private static void Managers()
    {
        GameObject root = Root("Managers");
        GameplayManager gameplay = root.AddComponent<GameplayManager>();
        gameplay.Player = new Player { Fuel = 60, Oxygen = 60, Hull = 60, TelescopeRange = 300f, SpaceFolderRange = 200f };
        gameplay.Player.ListKnownWords.Add("star");
        gameplay.Parameters = ScriptableObject.CreateInstance<Parameters>();
        gameplay.Parameters.Version = "1.0.0";
        gameplay.Parameters.Language = Language.en;
        gameplay.Parameters.MusicVolume = 0.8f;
        gameplay.Parameters.SoundVolume = 0.8f;
        gameplay.Parameters.MusicState = true;
        gameplay.Parameters.SoundState = true;
        gameplay.Parameters.IsFullScreen = true;

        Data data = root.AddComponent<Data>();
        data.Achievements = new List<Achievement>
        {
            new Achievement { Type = AchievementType.ScanAPlanet, GoogleID = "achievement_scan_a_planet" },
            new Achievement { Type = AchievementType.DismantleSpaceFolder, GoogleID = "achievement_dismantle_space_folder" }
        };
        data.Words = new List<Word>();
        foreach (string word in new[] { "star", "planet", "ship", "water", "life", "friend", "danger", "omega" })
        {
            data.Words.Add(new Word { Human = word });
        }
        data.AlienRaces = new List<AlienRace> { new AlienRace(), new AlienRace(), new AlienRace() };
        data.Resources = new List<Resource>();
        GameObject resources = Child(root, "Resources");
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
        root.AddComponent<Audio>().CurrentAudioSource = Add<AudioSource>(root, "Music");
        SoundReference sound = root.AddComponent<SoundReference>();
        sound.AudioSource = Add<AudioSource>(root, "Sound");
        sound.ButtonPush = new AudioClip("ButtonPush");
        sound.Dismontle = new AudioClip("Dismantle");
        sound.Fuel = new AudioClip("Fuel");
        sound.Oxygen = new AudioClip("Oxygen");
        sound.Hull = new AudioClip("Hull");
        root.AddComponent<AchievementManager>();
        root.AddComponent<AnalyticsManager>();
        OnPlatform(root, "GooglePlayGames", EnableOnPlatform.Platform.Android).AddComponent<Android_GooglePlayGamesManager>();
        OnPlatform(root, "GameCenter", EnableOnPlatform.Platform.iOS).AddComponent<IOS_GameCenterManager>();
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
        GameObject menuRoot = Root("MainMenu");
        GameObject canvas = Root("Canvas");
        canvas.transform.localPosition = new Vector3(960f, 540f, 0f);
        ((RectTransform)canvas.transform).sizeDelta = new Vector2(1920f, 1080f);
        MainMenu menu = menuRoot.AddComponent<MainMenu>();
        menu.TitleMusic = new AudioClip("TitleMusic");
        menu.ui = new MainMenu.UI();

        GameObject pc = OnPlatform(canvas, "PC", EnableOnPlatform.Platform.PC);
        GameObject mobile = OnPlatform(canvas, "Mobile", EnableOnPlatform.Platform.Mobile);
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
        LabelledButton(OnPlatform(canvas, "IOS", EnableOnPlatform.Platform.iOS), "GameCenter", null);
        LabelledButton(OnPlatform(canvas, "Android", EnableOnPlatform.Platform.Android), "GooglePlayGames", null);
        menu.ui.BuildNumber = Label(canvas, "BuildNumber");

        menu.ui.OptionsPanel = Popup<Popup>(mobile, "OptionsPanel");

        PopupOptions options = Popup<PopupOptions>(canvas, "PopupOptions");
        options.ui = new PopupOptions.UI
        {
            ResolutionText = Label(options.gameObject, "Resolution"),
            QualityText = Label(options.gameObject, "Quality"),
            LanguageText = Label(options.gameObject, "Language"),
            ButtonMusic = Add<Image>(options.gameObject, "Music"),
            ButtonSound = Add<Image>(options.gameObject, "Sound"),
            MusicSlider = NewSlider(options.gameObject, "MusicSlider"),
            SoundSlider = NewSlider(options.gameObject, "SoundSlider"),
            FullScreenChek = Add<Image>(options.gameObject, "FullScreen"),
            SkipTravelAnimationCheck = Add<Image>(options.gameObject, "SkipTravelAnimation")
        };
        options.ui.MusicSlider.onValueChanged.AddListener(options.SetMusicVolume);
        options.ui.SoundSlider.onValueChanged.AddListener(options.SetSoundVolume);
        options.MusicOn = new Sprite("MusicOn");
        options.MusicOff = new Sprite("MusicOff");
        options.SoundOn = new Sprite("SoundOn");
        options.SoundOff = new Sprite("SoundOff");
        options.CheckOn = Color.green;
        options.CheckOff = Color.gray;
        options.screenCleaner = Child(canvas, "ScreenCleaner");
        options.screenCleaner.SetActive(false);
        menu.ui.PopupOptions = options;

        PopupNewGame newGame = Popup<PopupNewGame>(canvas, "PopupNewGame");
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
        menu.ui.PopupCredits = Popup<Popup>(canvas, "PopupCredits");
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
        intro.MessageKeys = new[] { "intro1", "intro2", "intro3" };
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
}
