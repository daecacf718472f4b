using UnityEngine;

/// <summary>
/// Holds the player and the settings, and is kept across scene loads.
/// </summary>
public class GameplayManager : MonoBehaviour
{
    public static GameplayManager Instance;

    public Player Player = new Player();
    public Parameters Parameters;
    public ResourceItem SelectedResourceItem;
    public EmptySlot CurrentEmptySlot;

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    private void OnEnable()
    {
        Instance = this;
    }

    public static bool IsMobile()
    {
        return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
    }

    public void RefreshLanguageInGame()
    {
        LanguageDictionary.Instance.LoadLanguage(Parameters.Language);
    }

    public void ChangeFuel(int min, int max, bool isGain)
    {
        Player.Fuel = ChangeGauge(Player.Fuel, min, max, isGain);
    }

    public void ChangeOxygen(int min, int max, bool isGain)
    {
        Player.Oxygen = ChangeGauge(Player.Oxygen, min, max, isGain);
    }

    public void ChangeHull(int min, int max, bool isGain)
    {
        Player.Hull = ChangeGauge(Player.Hull, min, max, isGain);
    }

    /// <summary>
    /// Moves a gauge by a roll from min to max, both included, and keeps it within 0 to 100.
    /// </summary>
    private static int ChangeGauge(int value, int min, int max, bool isGain)
    {
        int amount = Dice.Range(min, max + 1);
        return Mathf.Clamp(isGain ? value + amount : value - amount, 0, 100);
    }
}
