using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, afresh and in a data folder of its own, and finds its parts.
/// </summary>
public static class Game
{
    public static string NewDataFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    /// <summary>The title menu after its first frame; a save file first when asked.</summary>
    public static string Start(RuntimePlatform platform = RuntimePlatform.LinuxPlayer, bool save = false, string data = null)
    {
        data = data ?? NewDataFolder();
        if (save)
        {
            File.WriteAllText(Path.Combine(data, SaveFileName()), "save");
        }
        Scenes.Start(platform, data);
        Host.Frame();
        return data;
    }

    /// <summary>The game scene, loaded from the title menu, with the player's tutorial and an easy game as asked.</summary>
    public static void InGame(RuntimePlatform platform = RuntimePlatform.LinuxPlayer, bool tutorial = false, bool easy = false)
    {
        Start(platform);
        GameplayManager.Instance.Player.IsPlayingTutorial = tutorial;
        GameplayManager.Instance.Parameters.EasyGame = easy;
        Host.LoadScene("6_GameScene");
        Host.Frame(2);
    }

    /// <summary>The save file's name, as the title menu's code asks for it.</summary>
    static string SaveFileName([CallerFilePath] string here = null)
    {
        string menu = File.ReadAllText(Path.Combine(Path.GetDirectoryName(here), "..", "src", "MainMenu.cs"));
        return Regex.Match(menu, "ExistSaveFilePath\\(\"([^\"]+)\"\\)").Groups[1].Value;
    }

    public static T Find<T>(string objectName = null)
    {
        return Host.Objects().Where(g => objectName == null || g.name == objectName).Select(g => g.GetComponent<T>()).First(c => c != null);
    }

    public static bool Printed(string line)
    {
        return Host.Output.Contains(line);
    }
}
