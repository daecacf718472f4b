/*
 * Drives the main menu through a scripted host and checks what each menu action leaves behind: the
 * scene that is current after a given number of frames, the popups and their texts, player
 * preferences, files in the data folder and lines written to host output. Each test begins with
 * Game.Start, optionally with a save or a platform, and then advances time only through
 * Host.Frame. The frame counts passed there therefore fix when a scene switch or a stored value is
 * first observed.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuJobsTests
{
    [Fact]
    public void ContinueSetsLoadingFadesThenTheLoadingSceneStoresStartTimeAndLoadsTheGame()
    {
        // Starting with a save makes Continue available; it flags the player as loading and fires
        // the fade trigger at once, before any frame runs.
        Game.Start(save: true);
        MainMenu.Instance.ContinueGame();
        Assert.True(GameplayManager.Instance.Player.IsLoadingGame);
        Assert.Equal("FadeToBlack", MainMenu.Instance.ui.FadeToBlack.ui.Animator.LastTrigger);
        // Six frames reach the loading scene but StartTime is still absent, so the start time is
        // stored during the following frame, together with the switch to the game scene.
        Host.Frame(6);
        Assert.Equal("5_LoadingScene", Host.CurrentScene);
        Assert.False(PlayerPrefs.HasKey("StartTime"));
        Host.Frame();
        Assert.Equal("6_GameScene", Host.CurrentScene);
        Assert.True(PlayerPrefs.GetFloat("StartTime") > 0f);
    }

    [Fact]
    public void NewGameConfirmsOverASaveSetsItsOptionsThenPlaysTheIntro()
    {
        // Game.Start returns the data folder path, used below to read the preferences file and to
        // look for save files.
        string data = Game.Start(save: true);
        MainMenu m = MainMenu.Instance;
        var popup = (PopupNewGame)m.ui.PopupNewGame;
        // With a save present, NewGame does not open the new-game popup directly; it asks for
        // confirmation first, and the popup only becomes visible after Confirm.
        m.NewGame();
        Assert.False(popup.IsVisible);
        Assert.Equal("Starting a new game will delete your progress. Continue?", m.ui.PopupConfirmAction.Message.text);
        m.ui.PopupConfirmAction.Confirm();
        Assert.True(popup.IsVisible);
        // From the opening difficulty, +1 shows Normal and -1 returns to Easy, so Easy sits one
        // step below Normal.
        popup.ChangeDifficulty(1);
        Assert.Equal("Normal", popup.ui.DifficultyText.text);
        popup.ChangeDifficulty(-1);
        Assert.Equal("Easy", popup.ui.DifficultyText.text);
        popup.ToggleTutorial();
        popup.ToggleCemetry();
        popup.ToggleTwilight();
        Assert.All(new[] { popup.ui.TutoCheck, popup.ui.CemetryCheck, popup.ui.TwilightCheck }, i => Assert.Equal(popup.CheckOn, i.color));
        // Cancel applies nothing: difficulty and all three options stay false in Parameters even
        // though the popup showed them switched on.
        popup.Cancel();
        Parameters p = GameplayManager.Instance.Parameters;
        Assert.False(p.EasyGame || p.IsPlayingTutorial || p.CemeteryGates || p.StellarTwilight);

        m.NewGame();
        m.ui.PopupConfirmAction.Confirm();
        // Reopening the popup resets its checks, so the tutorial check starts at CheckOff and one
        // toggle turns it on.
        Assert.Equal(popup.CheckOff, popup.ui.TutoCheck.color);
        popup.ToggleTutorial();
        popup.Apply();
        Assert.True(GameplayManager.Instance.Player.IsPlayingTutorial);
        // Apply stores the choice on the player and in the preferences file, where each entry is
        // written as name, tab, value.
        Assert.Contains("IsPlayingTutorial\t1", File.ReadAllText(Path.Combine(data, "PlayerPrefs.txt")));

        m.SetGermanLanguage();
        m.ShowCredits();
        // A null embryo is added so that the clearing done by NewGameImmediate can be observed;
        // the German language set here also drives the intro text below.
        EmbryoManager.Add(null);
        // NewGameImmediate skips every confirmation: it closes open popups, empties the embryo
        // list and deletes the .sav files in the data folder before the scene change.
        m.NewGameImmediate();
        Assert.Empty(PopupManager.Instance.Popups);
        Assert.Empty(EmbryoManager.Embryos);
        Assert.Empty(Directory.GetFiles(data, "*.sav"));
        Host.Frame(2);
        Assert.Equal("3_IntroScene", Host.CurrentScene);
        Text message = Game.Find<IntroSceneCanvas>().Message;
        IntroTooltip tooltip = Game.Find<IntroTooltip>();
        Assert.Equal("Du erwachst allein an Bord eines Schiffes, fern der Heimat.", message.text);
        // Each ReadNextMessage advances one message; after the third one and one more frame the
        // intro hands over to the loading scene.
        tooltip.ReadNextMessage();
        Assert.Equal("Das Schiff ist beschädigt.", message.text);
        tooltip.ReadNextMessage();
        tooltip.ReadNextMessage();
        Host.Frame();
        Assert.Equal("5_LoadingScene", Host.CurrentScene);
    }

    [Fact]
    public void NewGameWithoutASaveOpensAtOnceAndOnMobileTheIntroPlaysTheMovie()
    {
        // No save is passed, so on Android NewGame shows the new-game popup without the
        // confirmation step.
        Game.Start(RuntimePlatform.Android);
        MainMenu.Instance.NewGame();
        Assert.True(MainMenu.Instance.ui.PopupNewGame.IsVisible);
        MainMenu.Instance.NewGameImmediate();
        // Over eighty frames the mobile intro plays a full-screen movie, reported in host output,
        // and still reaches the loading scene while the title music keeps playing.
        Host.Frame(80);
        Assert.Contains(Host.Output, l => l.StartsWith("Full screen movie: "));
        Assert.True(Game.Printed("Scene loaded: 5_LoadingScene"));
        Assert.Equal("TitleMusic", Audio.Instance.CurrentAudioSource.clip.name);
        Assert.True(Audio.Instance.CurrentAudioSource.isPlaying);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void QuickGameGoesToTheLoadingSceneAfterAConfirmOverASave(bool save)
    {
        string data = Game.Start(save: save);
        MainMenu.Instance.QuickGame();
        Host.Frame(2);
        // Without a save QuickGame reaches the loading scene within two frames; with a save it
        // stays on the main menu and shows the confirmation.
        Assert.Equal(save ? "2_MainMenu" : "5_LoadingScene", Host.CurrentScene);
        if (save)
        {
            Assert.Equal("Starting a new game will delete your progress. Continue?", MainMenu.Instance.ui.PopupConfirmAction.Message.text);
            MainMenu.Instance.ui.PopupConfirmAction.Confirm();
            Host.Frame();
            Assert.Equal("5_LoadingScene", Host.CurrentScene);
        }
        // Whichever path was taken, no .sav file is left in the data folder.
        Assert.Empty(Directory.GetFiles(data, "*.sav"));
    }

    [Fact]
    public void QuitAsksOnEscapeThenStopsTheMusicFadesAndQuits()
    {
        Game.Start();
        PopupConfirm confirm = MainMenu.Instance.ui.PopupConfirmAction;
        // Escape arrives as a key released during the next frame, which opens the quit
        // confirmation.
        Host.KeysUp.Add(KeyCode.Escape);
        Host.Frame();
        Assert.True(confirm.IsVisible);
        Assert.Equal("Do you really want to quit?", confirm.Message.text);
        // Hiding the confirmation instead of confirming must not quit, even after five more
        // frames.
        confirm.Hide();
        Host.Frame(5);
        Assert.False(Host.QuitRequested);
        MainMenu.Instance.QuitGame();
        // Confirming stops the music, sets IsQuitting, fires the fade and requests quit within the
        // Confirm call itself, and emits exactly one GameDuration analytics event.
        confirm.Confirm();
        Assert.False(Audio.Instance.CurrentAudioSource.isPlaying);
        Assert.True(GameplayManager.Instance.Parameters.IsQuitting);
        Assert.Equal("FadeToBlack", MainMenu.Instance.ui.FadeToBlack.ui.Animator.LastTrigger);
        Assert.True(Host.QuitRequested);
        Assert.Single(Host.Output, line => line.StartsWith("Analytics event: GameDuration"));
    }

    [Fact]
    public void LanguageButtonsAndOptionsCyclingLoadTheLanguageAndLabelsFollow()
    {
        Game.Start();
        MainMenu m = MainMenu.Instance;
        // Each language button is paired with the expected text for the key quit; the Chinese
        // button yields the English text, and after it Parameters reports English.
        var buttons = new (Action, string)[] { (m.SetFrenchLanguage, "Quitter"), (m.SetEnglishLanguage, "Quit"), (m.SetRussianLanguage, "Выход"), (m.SetGermanLanguage, "Beenden"), (m.SetSpanishLanguage, "Salir"), (m.SetPortugueseLanguage, "Sair"), (m.SetChineseLanguage, "Quit") };
        foreach ((Action press, string quit) in buttons)
        {
            press();
            Assert.Equal(quit, LanguageDictionary.Instance.GetInterfaceDesc("quit"));
        }
        Assert.Equal(Language.en, GameplayManager.Instance.Parameters.Language);

        var options = (PopupOptions)m.ui.PopupOptions;
        m.ShowOptions();
        // From English, one step back gives French, another gives Portuguese and one step forward
        // returns to French; each change sets Parameters.Language at once.
        foreach ((int step, string name, Language language) in new[] { (-1, "Français", Language.fr), (-1, "Português", Language.pt), (1, "Français", Language.fr) })
        {
            options.ChangeLanguage(step);
            Assert.Equal(name, options.ui.LanguageText.text);
            Assert.Equal(language, GameplayManager.Instance.Parameters.Language);
        }
        // After enough frames the menu label shows the French Continue text, so labels follow a
        // language chosen in the options popup.
        Host.Frame(200);
        Assert.Equal("Continuer", Game.Find<Text>("Label").text);
    }

    [Fact]
    public void OptionsMoveVolumesAndSettingsApplyThemAndCancelRestores()
    {
        Game.Start();
        var options = (PopupOptions)MainMenu.Instance.ui.PopupOptions;
        Parameters p = GameplayManager.Instance.Parameters;
        AudioSource music = Audio.Instance.CurrentAudioSource, sound = SoundReference.Instance.AudioSource;
        MainMenu.Instance.ShowOptions();
        Assert.Equal("1920 x 1080", options.ui.ResolutionText.text);
        Assert.Equal("Normal", options.ui.QualityText.text);
        Assert.Equal(options.CheckOn, options.ui.FullScreenChek.color);
        // Moving the slider sets the sound volume right away, without Apply.
        options.ui.SoundSlider.value = 0.3f;
        Assert.Equal(0.3f, sound.volume);
        // Lowering the volume by a full step turns sound off and swaps the button sprite; toggling
        // sound on again leaves SoundVolume at 0.1.
        options.ChangeSoundVolume(-1f);
        Assert.False(p.SoundState);
        Assert.Equal(options.SoundOff, options.ui.ButtonSound.sprite);
        options.ToggleSound();
        Assert.True(p.SoundState);
        Assert.Equal(0.1f, p.SoundVolume, 3);
        options.ToggleMusic();
        Assert.True(music.mute);
        Assert.Equal(options.MusicOff, options.ui.ButtonMusic.sprite);
        // High sits one quality step below Normal; until Apply the change shows only in the label.
        options.ChangeQuality(-1);
        Assert.Equal("High", options.ui.QualityText.text);
        options.ChangeQuality(1);
        Assert.Equal("Normal", options.ui.QualityText.text);
        options.ChangeResolution(-1);
        Assert.Equal("1600 x 900", options.ui.ResolutionText.text);
        options.ChangeResolution(1);
        options.ToggleFullScreen();
        options.ToggleSkipTravelAnimation();
        Assert.Equal(options.CheckOff, options.ui.FullScreenChek.color);
        Assert.Equal(options.CheckOn, options.ui.SkipTravelAnimationCheck.color);
        options.ChangeQuality(1);
        // Apply takes effect over later frames: after four, stored and active quality index are 1,
        // width is 1920 and full screen is off, matching the toggled check.
        options.Apply();
        Host.Frame(4);
        Assert.Equal(1, PlayerPrefs.GetInt("IndexQuality"));
        Assert.Equal(1, QualitySettings.GetQualityLevel());
        Assert.Equal(1920, Screen.width);
        Assert.False(Screen.fullScreen);
        options.ChangeResolution(-1);
        options.Apply();
        Host.Frame(4);
        Assert.Equal(900, Screen.height);

        // Changing the language relabels the quality in French straight away.
        options.ChangeLanguage(-1);
        Assert.Equal("Haute", options.ui.QualityText.text);
        // Cancel brings back sound volume 0.8, unmutes sound and music and restores the English
        // interface text.
        options.Cancel();
        Assert.Equal(0.8f, sound.volume);
        Assert.False(sound.mute || music.mute);
        Assert.Equal("Quit", LanguageDictionary.Instance.GetInterfaceDesc("quit"));
    }

    [Theory]
    [InlineData(RuntimePlatform.WindowsPlayer, "com.example.spacegame", "facebook twitter recommendgame /discussions/ studio.example composer.example")]
    [InlineData(RuntimePlatform.Android, "com.example.spacegame", "facebook twitter market://details forumactif market://search /music/album/")]
    [InlineData(RuntimePlatform.IPhonePlayer, "com.amazon.spacegame", "facebook twitter customerReviews forumactif bl_sr_mobile-apps B01LX5SML2")]
    public void LinksOpenTheirUrlOnPcMobileAndAmazon(RuntimePlatform platform, string bundle, string urls)
    {
        Game.Start(platform);
        BundleIdentificator.Instance.bundleIdentifier = bundle;
        MainMenu m = MainMenu.Instance;
        foreach (Action link in new Action[] { m.ShowFacebook, m.ShowTwitter, m.RateTheGame, m.ShowForum, m.ShowMoreGames, m.ShowSoundtrack })
        {
            link();
        }
        string[] opened = Host.Output.Where(l => l.StartsWith("Open URL: ")).ToArray();
        Assert.Equal(6, opened.Length);
        // Zip pairs each expected fragment with the URL opened at the same position, so fragment
        // order in the inline data must match the order of the six actions; platform and bundle
        // identifier together choose the addresses.
        Assert.All(urls.Split(' ').Zip(opened), u => Assert.Contains(u.First, u.Second));
    }

    [Theory]
    [InlineData(RuntimePlatform.Android, "Achievements: achievement_scan_a_planet 100")]
    [InlineData(RuntimePlatform.IPhonePlayer, "Achievements: ")]
    public void LeaderboardSignsInFirstThenShowsTheAchievements(RuntimePlatform platform, string shown)
    {
        Game.Start(platform);
        Action press = platform == RuntimePlatform.Android ? MainMenu.Instance.ShowAndroidLeaderboard : MainMenu.Instance.ShowIOSLeaderboard;
        press();
        // The first press only signs in.
        Assert.Equal("Signed in", Host.Output.Last());
        AchievementManager.Instance.UnlockAchievement(AchievementType.ScanAPlanet);
        press();
        // Once signed in, a second press lists achievements: the unlocked one at 100 on Android,
        // an empty list on iPhone.
        Assert.Equal(shown, Host.Output.Last());
    }

    [Fact]
    public void AnalyticsSendsTheStartDateTheDurationWhenDisabledAndSingleValues()
    {
        Game.Start();
        // The second output line is the StartGame event carrying the local date fields.
        Assert.Matches(@"^Analytics event: StartGame Year=\d{4}, Month=\d+, Day=\d+, Hour=\d+, Minute=\d+, DayOfWeek=\w+day$", Host.Output[1]);
        Host.Frame(3060);
        AnalyticsManager.Instance.enabled = false;
        // Disabling the analytics manager sends GameDuration for the elapsed frames, here about
        // one minute: Minutes=1 and TotalHours starting 0.01694.
        Assert.StartsWith("Analytics event: GameDuration Days=0, Hours=0, Minutes=1, TotalHours=0.01694", Host.Output.Last());
        // A single value is written as the event name, then name=value.
        AnalyticsManager.Instance.Analytics("Scan", "Planet", 3);
        Assert.Equal("Analytics event: Scan Planet=3", Host.Output.Last());
    }
}
