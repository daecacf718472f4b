using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the intro messages one by one, then loads the loading scene.
/// </summary>
public class IntroSceneCanvas : MonoBehaviour
{
    public static IntroSceneCanvas Instance;

    public Text Message;
    /// <summary>Interface keys of the messages, in reading order.</summary>
    public string[] MessageKeys = new string[0];

    private int _indexMessage;

    private void OnEnable()
    {
        Instance = this;
    }

    private void Start()
    {
        _indexMessage = 0;
        if (MessageKeys.Length > 0)
        {
            ShowMessage(_indexMessage);
        }
    }

    public void ReadNextMessage()
    {
        _indexMessage++;
        if (_indexMessage < MessageKeys.Length)
        {
            ShowMessage(_indexMessage);
        }
        else
        {
            Application.LoadLevel(Constant.LOADING_SCENE);
        }
    }

    private void ShowMessage(int index)
    {
        Message.text = LanguageDictionary.Instance.GetInterfaceDesc(MessageKeys[index]);
    }
}
