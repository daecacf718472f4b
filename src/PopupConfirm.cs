using System;
using UnityEngine.UI;

/// <summary>
/// A message with OK (Confirm) and cancel (Hide) buttons.
/// </summary>
public class PopupConfirm : Popup
{
    public Text Message;

    private Action _action;

    public void Show(string message, Action action)
    {
        Message.text = message;
        _action = action;
        Show();
    }

    /// <summary>
    /// Hides the popup, then runs the action given to Show, once.
    /// </summary>
    public void Confirm()
    {
        Hide();
        if (_action != null)
        {
            Action a = _action;
            _action = null;
            a();
        }
    }
}
