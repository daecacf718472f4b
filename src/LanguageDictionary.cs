/*
 * LoadLanguage parses one XML file into nested dictionaries, keyed first by category and then by
 * entry key, and the getters read from them. Until LoadLanguage runs, every lookup returns its key
 * unchanged. GameplayManager.RefreshLanguageInGame calls LoadLanguage with the saved
 * Parameters.Language.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using UnityEngine;

/// <summary>
/// Texts of one language, read from StreamingAssets/Languages/&lt;language&gt;.xml and grouped by
/// category ("interface", "words"). A key it lacks gives back the key.
/// </summary>
public class LanguageDictionary : MonoBehaviour
{
    private const string INTERFACE_CATEGORY = "interface";
    private const string WORDS_CATEGORY = "words";

    public static LanguageDictionary Instance;

    /// <summary>
    /// Maps a category name to a dictionary of entry key to text, and each load replaces the whole
    /// thing.
    /// </summary>
    private Dictionary<string, Dictionary<string, string>> _categories = new Dictionary<string, Dictionary<string, string>>();

    private void OnEnable()
    {
        Instance = this;
    }

    /// <summary>
    /// Replaces the loaded texts; a missing file leaves every category empty.
    /// </summary>
    public void LoadLanguage(Language language)
    {
        // Cleared first, so no text from an earlier language is kept, even when the new file is
        // missing.
        _categories = new Dictionary<string, Dictionary<string, string>>();

        string path = Path.Combine(Application.streamingAssetsPath, "Languages", language + ".xml");
        if (!File.Exists(path))
        {
            return;
        }

        XDocument document = XDocument.Load(path);
        foreach (XElement category in document.Root.Elements("category"))
        {
            string categoryName = (string)category.Attribute("name");
            if (categoryName == null)
            {
                continue;
            }
            Dictionary<string, string> entries;
            // A category name that appears twice in the file merges into one dictionary instead of
            // making Add throw.
            if (!_categories.TryGetValue(categoryName, out entries))
            {
                entries = new Dictionary<string, string>();
                _categories.Add(categoryName, entries);
            }
            foreach (XElement entry in category.Elements("entry"))
            {
                string key = (string)entry.Attribute("key");
                if (key != null)
                {
                    // Uses the indexer rather than Add, so when a key repeats within a category
                    // the last entry's text wins.
                    entries[key] = entry.Value;
                }
            }
        }
    }

    public string GetInterfaceDesc(string key)
    {
        return GetText(INTERFACE_CATEGORY, key);
    }

    public string GetWord(string human)
    {
        return GetText(WORDS_CATEGORY, human);
    }

    private string GetText(string category, string key)
    {
        Dictionary<string, string> entries;
        string text;
        // Example: GetWord("star") with no words category or no star entry returns "star", and a
        // null key returns null.
        if (key != null && _categories.TryGetValue(category, out entries) && entries.TryGetValue(key, out text))
        {
            return text;
        }
        return key;
    }
}
