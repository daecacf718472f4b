/*
 * Plays a fade animation and holds a callback until LoadNextScreen runs it.
 */
using UnityEngine;
using System;

public class FadeToBlack : MonoBehaviour
{
    public UI ui;

    private Action _action;

    [Serializable]
    public class UI
    {
        public Animator Animator;
    }

    public void StartFadeToBlack(Action action)
    {
        _action = action;

        ui.Animator.SetTrigger("FadeToBlack");
    }

    public void StartFadeOutWhite(Action action)
    {
        _action = action;

        ui.Animator.SetTrigger("FadeOutWhite");
    }

    public void LoadNextScreen()
    {
        if (_action != null)
        {
            // The field is cleared before the call, so each callback runs at most once, and a new
            // fade started inside it keeps its own callback.
            Action a = _action;
            _action = null;
            a();
        }
    }
}
