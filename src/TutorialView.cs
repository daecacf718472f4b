using UnityEngine;
using UnityEngine.UI;

public class TutorialView : MonoBehaviour
{
    public static TutorialView Instance;

    public Text Message;

    private void OnEnable()
    {
        Instance = this;
    }

    /// <summary>
    /// Shows the interface text "tutorial" + step, e.g. "tutorial10".
    /// </summary>
    public void NextStep(int step)
    {
        Message.text = LanguageDictionary.Instance.GetInterfaceDesc("tutorial" + step);
    }
}
