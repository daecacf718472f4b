/*
 * Checks for and deletes named save files, finding each file by combining its name with
 * Application.persistentDataPath.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// Save files live in Application.persistentDataPath.
/// </summary>
public class SaveManager : MonoBehaviour
{
    public static SaveManager Instance;

    private void OnEnable()
    {
        Instance = this;
    }

    public bool ExistSaveFilePath(string name)
    {
        return File.Exists(GetSaveFilePath(name));
    }

    public void DeleteSavedGame(string name)
    {
        string path = GetSaveFilePath(name);
        // A save that does not exist is skipped, so deleting it does nothing.
        if (File.Exists(path))
        {
            File.Delete(path);
        }
    }

    private static string GetSaveFilePath(string name)
    {
        // Path.Combine returns a rooted name unchanged, and persistentDataPath is then ignored.
        return Path.Combine(Application.persistentDataPath, name);
    }
}
