/*
 * Scene singleton whose Popups list gains an entry on Popup.Show, with no duplicates, and loses it
 * on Popup.Hide.
 */
using System.Collections.Generic;
using UnityEngine;

public class PopupManager : MonoBehaviour
{
    public static PopupManager Instance;

    /// <summary>The popups now shown.</summary>
    public List<Popup> Popups = new List<Popup>();

    private void OnEnable()
    {
        Instance = this;
    }
}
