/*
 * ScriptableObject of player settings, saved field by field through PlayerPrefs. Load overwrites
 * only the fields that have a stored key, so the asset's inspector values serve as defaults on
 * first run. Booleans are stored as the ints 1 or 0 and Language as its enum index, so Load and
 * Save must agree on key names and encodings. Save writes every saved field and then flushes.
 */
using UnityEngine;

/// <summary>
/// Player settings. Each saved field is stored in PlayerPrefs under its own name; Version and
/// IsQuitting are not saved.
/// </summary>
public class Parameters : ScriptableObject
{
    public string Version;
    public bool IsQuitting;
    public Language Language;
    /// <summary>
    /// Audio and SoundReference assign the volumes directly to AudioSource.volume.
    /// </summary>
    public float MusicVolume = 1f;
    public float SoundVolume = 1f;
    /// <summary>
    /// Audio mutes the music source while this is false, and SoundReference does the same for
    /// effects with SoundState.
    /// </summary>
    public bool MusicState = true;
    public bool SoundState = true;
    public int IndexQuality;
    public bool IsFullScreen;
    public bool SkipTravelAnimation;
    public bool EasyGame;
    public bool IsPlayingTutorial;
    public bool CemeteryGates;
    public bool StellarTwilight;

    /// <summary>
    /// A field whose key is absent keeps its current value.
    /// </summary>
    public void Load()
    {
        // Stored as the enum's integer index, so reordering Language would make saved values pick
        // a different language.
        Language = (Language)LoadInt("Language", (int)Language);
        MusicVolume = LoadFloat("MusicVolume", MusicVolume);
        SoundVolume = LoadFloat("SoundVolume", SoundVolume);
        MusicState = LoadBool("MusicState", MusicState);
        SoundState = LoadBool("SoundState", SoundState);
        IndexQuality = LoadInt("IndexQuality", IndexQuality);
        IsFullScreen = LoadBool("IsFullScreen", IsFullScreen);
        SkipTravelAnimation = LoadBool("SkipTravelAnimation", SkipTravelAnimation);
        EasyGame = LoadBool("EasyGame", EasyGame);
        IsPlayingTutorial = LoadBool("IsPlayingTutorial", IsPlayingTutorial);
        CemeteryGates = LoadBool("CemeteryGates", CemeteryGates);
        StellarTwilight = LoadBool("StellarTwilight", StellarTwilight);
    }

    public void Save()
    {
        PlayerPrefs.SetInt("Language", (int)Language);
        PlayerPrefs.SetFloat("MusicVolume", MusicVolume);
        PlayerPrefs.SetFloat("SoundVolume", SoundVolume);
        SaveBool("MusicState", MusicState);
        SaveBool("SoundState", SoundState);
        PlayerPrefs.SetInt("IndexQuality", IndexQuality);
        SaveBool("IsFullScreen", IsFullScreen);
        SaveBool("SkipTravelAnimation", SkipTravelAnimation);
        SaveBool("EasyGame", EasyGame);
        SaveBool("IsPlayingTutorial", IsPlayingTutorial);
        SaveBool("CemeteryGates", CemeteryGates);
        SaveBool("StellarTwilight", StellarTwilight);
        // Writes the pending changes to disk now rather than when the application quits.
        PlayerPrefs.Save();
    }

    private static int LoadInt(string key, int current)
    {
        return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) : current;
    }

    private static float LoadFloat(string key, float current)
    {
        return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetFloat(key) : current;
    }

    private static bool LoadBool(string key, bool current)
    {
        // Any nonzero stored int reads as true, so a stored 2 gives true.
        return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetInt(key) != 0 : current;
    }

    private static void SaveBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }
}
