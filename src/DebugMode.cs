using UnityEngine;

public class DebugMode : MonoBehaviour
{
    public static DebugMode Instance;

    /// <summary>Shows game phrases untranslated, brackets included.</summary>
    public bool DecodeAlienLanguage;

    private void OnEnable()
    {
        Instance = this;
    }
}
