/*
 * xUnit checks of the game's small components against a game started afresh. Most tests either
 * load the game scene with Game.InGame or the title menu with Game.Start. They advance the static
 * Host with Host.Frame, then look objects up by name through Game.Find or Host.Objects and assert
 * on their state. Tests share that static state, and parallel running is turned off for the whole
 * assembly. For that reason, every test that reads the scene starts it again first and depends on
 * nothing left by another test.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ComponentTests
{
    [Fact]
    public void EnableOnEasyOnlyInAnEasyGameAndNotWithoutGameplayManager()
    {
        foreach (bool easy in new[] { false, true })
        {
            Game.InGame(easy: easy);
            Assert.Equal(easy, Game.Find<Image>("EasyHint").enabled);
        }
        // The host is reset without starting any scene, so the bare hint below runs EnableOnEasy
        // with no game loaded. One frame must pass before the component acts.
        Host.Reset(Game.NewDataFolder());
        Image hint = new GameObject("Hint").AddComponent<Image>();
        hint.gameObject.AddComponent<EnableOnEasy>().compo = hint;
        Host.Frame();
        Assert.False(hint.enabled);
    }

    [Theory]
    [InlineData(RuntimePlatform.LinuxPlayer, "PC GameService")]
    [InlineData(RuntimePlatform.WSAPlayerARM, "PC GameService")]
    [InlineData(RuntimePlatform.Android, "Mobile Android GameService")]
    [InlineData(RuntimePlatform.IPhonePlayer, "Mobile IOS GameService")]
    public void EnableOnPlatformKeepsWhatThePlatformHas(RuntimePlatform platform, string shown)
    {
        Game.Start(platform);
        foreach (string name in new[] { "PC", "Mobile", "IOS", "Android", "GameService" })
        {
            // Contains matches substrings of the expected list. For Android, "Mobile Android
            // GameService" leaves Mobile, Android and GameService active and PC and IOS inactive.
            Assert.Equal(shown.Contains(name), Host.Objects().First(g => g.name == name).activeSelf);
        }
    }

    [Fact]
    public void EnableOnlyForWSAHidesItsObject()
    {
        Game.InGame();
        Assert.False(Host.Objects().First(g => g.name == "StoreOnly").activeSelf);
    }

    [Theory]
    [InlineData(RuntimePlatform.LinuxPlayer, 24, 40)]
    [InlineData(RuntimePlatform.Android, 32, 50)]
    public void FontAdapterSizesForMobileOrComputer(RuntimePlatform platform, int size, int specific)
    {
        Game.InGame(platform);
        Text text = new GameObject("Specific").AddComponent<Text>();
        FontAdapter adapter = text.gameObject.AddComponent<FontAdapter>();
        // Both sizes are set before Host.Frame, so the adapter sees them in that frame. The Title
        // text meanwhile gets the platform's default size, 24 on Linux and 32 on Android.
        adapter.SpecificFontSizeComputer = 40;
        adapter.SpecificFontSizeMobile = 50;
        Host.Frame();
        Assert.Equal(size, Game.Find<Text>("Title").fontSize);
        Assert.Equal(specific, text.fontSize);
    }

    [Fact]
    public void IgnoreRaycastLetsRaysThroughWhenNotBlocking()
    {
        Game.InGame();
        Assert.False(Game.Find<IgnoreRaycast>("Overlay").IsRaycastLocationValid(Vector2.zero, null));
    }

    [Fact]
    public void LanguageDictionaryItemShowsItsKeyAndRereadsEveryFourSeconds()
    {
        Game.InGame();
        Text title = Game.Find<Text>("Title");
        Assert.Equal("Geological scan", title.text);
        GameplayManager.Instance.Parameters.Language = Language.fr;
        GameplayManager.Instance.RefreshLanguageInGame();
        // One frame after the switch to French the text is still English, so the switch does not
        // take effect at once.
        Host.Frame();
        Assert.Equal("Geological scan", title.text);
        // At 20 ms a frame, the rate the FPS test asserts, 200 frames make the four seconds after
        // which the text is read again.
        Host.Frame(200);
        Assert.Equal("Scan géologique", title.text);
    }

    [Fact]
    public void LayerSelectionSetsTheSortingLayer()
    {
        Game.InGame();
        Assert.Equal("Planets", Game.Find<Renderer>("Planet").sortingLayerName);
    }

    [Fact]
    public void ToggleGameObjectTogglesItsTarget()
    {
        Game.InGame();
        ToggleGameObject toggle = Game.Find<ToggleGameObject>("HelpButton");
        toggle.toggleGameobject();
        Assert.False(toggle.target.activeSelf);
        toggle.toggleGameobject();
        Assert.True(toggle.target.activeSelf);
    }

    [Fact]
    public void FPSDisplayShowsFrameTimeRateAndResolution()
    {
        Game.Start();
        Host.Frame(300);
        // The label is asserted after 300 frames: a 20.0 ms frame gives 1000 / 20 = 50 fps,
        // followed by the screen size.
        Assert.Contains("20.0 ms (50 fps 1920x1080)", Host.Labels);
    }

    [Fact]
    public void FadeOutWhiteRunsItsActionOnceWhenTheClipEnds()
    {
        Game.Start();
        FadeToBlack fade = Game.Find<FadeToBlack>();
        int runs = 0;
        fade.StartFadeOutWhite(() => runs++);
        Assert.Equal("FadeOutWhite", fade.ui.Animator.LastTrigger);
        Assert.Equal(0, runs);
        // The action has not run when the trigger fires; it runs exactly once within three frames,
        // when the clip ends.
        Host.Frame(3);
        Assert.Equal(1, runs);
    }

    [Fact]
    public void DiceRollSucceedsUpToValueSuccessAndRangeExcludesTheIntMax()
    {
        var rolls = new HashSet<bool>();
        var ints = new SortedSet<int>();
        // Across 300 tries, Roll(6, 5) always succeeds and Roll(6, -1) never does, while Roll(6,
        // 4) must give both outcomes. Range(2, 5) must give exactly 2, 3 and 4, never 5, and the
        // float Range must stay within 2 to 5.
        for (int i = 0; i < 300; i++)
        {
            Assert.True(Dice.Roll(6, 5));
            Assert.False(Dice.Roll(6, -1));
            rolls.Add(Dice.Roll(6, 4));
            ints.Add(Dice.Range(2, 5));
            Assert.InRange(Dice.Range(2f, 5f), 2f, 5f);
        }
        Assert.Equal(2, rolls.Count);
        Assert.Equal(new[] { 2, 3, 4 }, ints);
    }

    [Fact]
    public void SlotComparersOrderByRowThenColumnAndByPositionFirstTheLarger()
    {
        Game.InGame();
        EmptySlot[] s = Enumerable.Range(1, 9).Select(n => Game.Find<EmptySlot>("Slot" + n)).ToArray();
        var row = new EmptySlotComparer();
        var x = new EmptySlotComparerX();
        var y = new EmptySlotComparerY();
        // s[k] is the slot named "Slot" + (k + 1), so s[1] is Slot2 and s[4] is Slot5. Comparing a
        // slot with itself must give 0.
        Assert.Equal(new[] { -1, 1, 0 }, new[] { row.Compare(s[1], s[4]), row.Compare(s[1], s[0]), row.Compare(s[5], s[5]) });
        // Each comparer must be antisymmetric: swapping the arguments of a nonzero result flips
        // its sign, as with 1 and -1 for s[0] and s[2] here.
        Assert.Equal(new[] { 0, 1, -1 }, new[] { x.Compare(s[0], s[1]), x.Compare(s[0], s[2]), x.Compare(s[2], s[0]) });
        Assert.Equal(new[] { 0, -1, 1 }, new[] { y.Compare(s[0], s[4]), y.Compare(s[0], s[8]), y.Compare(s[8], s[0]) });
    }
}
