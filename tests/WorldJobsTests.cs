/*
 * Checks world systems after Game.InGame: alien spellings and phrase translation, the star-map
 * quads drawn around the player's star, the geological scan popup and the probe depth slider. The
 * private Asteroid implements IHasResources with only a resource list, so it can be selected in
 * place of the game's object.
 */
using System;
using System.Collections.Generic;
using Assets.Code.Model;
using Assets.Code.Model.SolarSystem;
using UnityEngine;
using Xunit;

public class WorldJobsTests
{
    private class Asteroid : IHasResources
    {
        public List<ResourceQuantity> ListResourceQuantity { get; } = new List<ResourceQuantity>();
    }

    [Fact]
    public void AlienSpellingsAtStartAndPhrasesTranslated()
    {
        // Seeding Unity's Random before the game starts makes the generated spellings repeatable.
        UnityEngine.Random.InitState(1);
        Game.InGame();

        // Words are two letters, an optional hyphen and four letters (6 or 7 characters), race
        // names four and four (8 or 9); the Contains checks require at least one hyphenated
        // spelling of each.
        Assert.All(Data.Instance.Words, w => Assert.Matches("^[A-Z]{2}-?[A-Z]{4}$", w.Alien));
        Assert.All(Data.Instance.AlienRaces, r => Assert.Matches("^[A-Z]{4}-?[A-Z]{4}$", r.RaceName));
        Assert.Contains(Data.Instance.Words, w => w.Alien.Length == 7);
        Assert.Contains(Data.Instance.AlienRaces, r => r.RaceName.Length == 9);
        LanguageDictionary.Instance.LoadLanguage(Language.fr);
        string planet = Data.Instance.Words.Find(w => w.Human == "planet").Alien;
        AlienDictionnary dictionary = AlienDictionnary.Instance;
        // Bracketed keys are translated: in French [star] becomes étoile while each [planet]
        // becomes its alien word; an empty phrase stays empty, and with DecodeAlienLanguage set
        // the phrase comes back unchanged.
        Assert.Equal("étoile, " + planet + " " + planet, dictionary.TranslateGamePhrase("[star], [planet] [planet]"));
        Assert.Equal("", dictionary.TranslateGamePhrase(""));
        DebugMode.Instance.DecodeAlienLanguage = true;
        Assert.Equal("[star] [planet]", dictionary.TranslateGamePhrase("[star] [planet]"));
    }

    [Fact]
    public void StarMapQuadsTouchTheCircleAroundThePlayersStar()
    {
        Game.InGame();
        CameraStars stars = CameraStars.Instance;
        List<Vector2> little = stars.LittleTrapezium;
        // The small quad is the view at distance 1000 with a 30 degree half-angle: h = 1000·tan
        // 30° ≈ 577.4 and w = h·1920/1080 ≈ 1026.4, with corners (-w,-h), (w,-h), (w,h), (-w,h).
        float h = 1000f * Mathf.Tan(30f * Mathf.Deg2Rad), w = h * 1920f / 1080f;
        for (int i = 0; i < 4; i++)
        {
            Assert.Equal(i == 0 || i == 3 ? -w : w, little[i].x, 0.1);
            Assert.Equal(i < 2 ? -h : h, little[i].y, 0.1);
        }

        foreach (float radius in new[] { 550f, 850f })
        {
            List<Vector2> big = stars.BigTrapezium;
            for (int i = 0; i < 4; i++)
            {
                // Each big edge, from the previous corner to corner i, must be parallel to small
                // edge i to i+1 (zero cross product) and lie at the radius from (100, 50): 550 at
                // first, 850 after TelescopeRange is set to 800 and a frame passes.
                Vector2 a = big[(i + 3) % 4], edge = big[i] - a, star = new Vector2(100f, 50f) - a;
                Vector2 matching = little[(i + 1) % 4] - little[i];
                Assert.Equal(0, (edge.x * matching.y - edge.y * matching.x) / Vector2.Distance(little[(i + 1) % 4], little[i]), 0.01);
                Assert.Equal(radius, Math.Abs(edge.x * star.y - edge.y * star.x) / Vector2.Distance(big[i], a), 0.01);
            }
            Assert.Contains(Host.Lines, l => l[0] == (Vector3)big[0] && l[1] == (Vector3)big[1]);
            GameplayManager.Instance.Player.TelescopeRange = 800f;
            Host.Frame();
        }
    }

    [Fact]
    public void GeoScanShowsOneRowPerResourceTheAnomalyAndUnlocksScanAPlanet()
    {
        Game.InGame(RuntimePlatform.Android);
        Player player = GameplayManager.Instance.Player;
        // The first resource of the selected object is set to 11 tons before scanning.
        player.SelectedSpatialObjectInfo.ListResourceQuantity[0].Tons = 11;
        PopupGeoScan scan = Game.Find<PopupGeoScan>();
        var asteroid = new Asteroid();
        asteroid.ListResourceQuantity.Add(new ResourceQuantity { ResourceType = ResourceType.Carbon, Tons = 10 });

        // Each string holds icon and sign pairs: the selected body shows two rows and the anomaly
        // panel, the asteroid one Carbon row without it; + is green, - red, and unused rows among
        // the four are hidden.
        foreach (string rows in new[] { "HydrogenIconBuild + CarbonIconBuild -", "CarbonIconBuild -" })
        {
            scan.Show();
            string[] row = rows.Split(' ');
            for (int i = 0; i < 4; i++)
            {
                Assert.Equal(i < row.Length / 2, scan.ui.ResourceIcon[i].gameObject.activeSelf);
                if (i < row.Length / 2)
                {
                    Assert.Equal(row[2 * i], scan.ui.ResourceIcon[i].sprite.name);
                    Assert.Equal(row[2 * i + 1], scan.ui.ResourceValue[i].text);
                    Assert.Equal(row[2 * i + 1] == "+" ? Color.green : Color.red, scan.ui.ResourceValue[i].color);
                }
            }
            Assert.Equal(player.SelectedSpatialObjectInfo != asteroid, scan.ui.PanelAnomaly.gameObject.activeSelf);
            Assert.True(Game.Printed("Achievement reported: achievement_scan_a_planet 100"));
            player.SelectedSpatialObjectInfo = asteroid;
        }
    }

    [Fact]
    public void ProbeSliderMovesWithinItsRangeWithDescriptionAndBarColour()
    {
        Game.InGame();
        PopupProbe probe = Game.Find<PopupProbe>();
        probe.Show();
        // Traced from depth 5: one Subtract gives 4, three Adds 7, one more 8, five more stop at
        // the maximum 10 and twelve Subtracts stop at the minimum 1; the bar is green at 1 and 4,
        // yellow at 5 and 7, red at 8 and 10.
        var steps = new (Action, int, int, Color)[]
        {
            (probe.Add, 0, 5, Color.yellow), (probe.Subtract, 1, 4, Color.green), (probe.Add, 3, 7, Color.yellow),
            (probe.Add, 1, 8, Color.red), (probe.Add, 5, 10, Color.red), (probe.Subtract, 12, 1, Color.green)
        };
        foreach ((Action press, int times, int depth, Color colour) in steps)
        {
            for (int i = 0; i < times; i++)
            {
                press();
            }
            Assert.Equal(depth, probe.ui.Slider.value);
            Assert.Equal("Drill to a depth of " + depth + " km", probe.ui.Description.text);
            Assert.Equal(colour, probe.ui.SlideBar.color);
        }
    }
}
