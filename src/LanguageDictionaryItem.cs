/*
 * Fills the attached Text with the interface string for Key on start, and again every four
 * seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageDictionaryItem : MonoBehaviour
{
    private const float REF_DELAY=4f;

    private Text _text;
    public string Key;
    public string Category = "interface";
    float refreshDelay = REF_DELAY;

    // Use this for initialization
    void Start()
    {
        _text = GetComponent<Text>();
        RefreshLanguage();
    }

    void Update()
    {
        // Countdown by frame time, reset to REF_DELAY after each refresh, so a changed string
        // shows up within four seconds.
        refreshDelay -= Time.deltaTime;
        if (refreshDelay <= 0f)
        {
            if (_text != null)
            {
                _text.text = string.Empty;
                RefreshLanguage();
            }
            refreshDelay = REF_DELAY;
        }
    }

    public void RefreshLanguage()
    {
        // Can also be called from outside, but does nothing until Start has cached the Text.
        if (_text != null)
        {
            _text.text = LanguageDictionary.Instance.GetInterfaceDesc(Key);
        }
    }
}
