using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Represent a slot receiving ResourceItem to make maintenance of the spaceship
/// </summary>
public class MaintenanceSlot : EmptySlot
{
    public UI ui;
    [Serializable] public class UI
    {
        public Animator ArrowAnimator;
        public Animator FullAnimator;
        public Image[] ResourceIcons;
    }
    /// <summary>Which type of maintenance can be handled by this slot</summary>
    public SpaceShipResourceType SpaceShipResource;
    private bool _isVisible;

    /// <summary>
    /// Sets only the "Invisible" flag and leaves _isVisible unchanged.
    /// </summary>
    public void InvisibleArrow()
    {

        ui.ArrowAnimator.SetBool("Invisible", true);
    }

    public void HideArrow()
    {
        // Acts only if ShowArrow ran since the last hide; ShowArrow likewise acts only once until
        // hidden.
        if (_isVisible)
        {
            _isVisible = false;
            ui.ArrowAnimator.SetBool("Invisible", false);
            ui.ArrowAnimator.SetBool("Show", false);
        }
    }

    public void ShowArrow()
    {
        if (!_isVisible)
        {
            ui.ArrowAnimator.SetBool("Invisible", false);
            ui.ArrowAnimator.SetBool("Show", true);
            _isVisible = true;
        }   
    }

    public void ShowFull()
    {
        // Replays "Full" on each call, e.g. every time a maintenance stops on a full gauge.
        ui.FullAnimator.Play("Full");
    }
    
}
