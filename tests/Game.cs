using System;
using System.IO;
using System.Linq;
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
            File.WriteAllText(Path.Combine(data, "outthereomega.sav"), "save");
        }
        Scenes.Start(platform, data);
        Host.Frame();
        return data;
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
