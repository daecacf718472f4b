using System;
using UnityEngine;

/// <summary>
/// References to the game scene's views, menus and popups.
/// </summary>
public class View : MonoBehaviour
{
    public static View Instance;

    public SpaceShipView SpaceShipView;
    public ContextualMenu ContextuelResourceMenu;
    public ContextualMenu ContextuelTechnologyMenu;
    public GameObject Canvas;
    public Camera CameraGUI;
    /// <summary>The view now shown.</summary>
    public Transform CurrentView;
    /// <summary>Parent of the resource items while they move, drawn above the slots.</summary>
    public Transform SpaceShipMovingResourceItemView;
    public Transform SpaceShipPanelView;
    public PopupTechnologyOptions PopupTechnologyOptions;
    public PopupTechnology PopupTechnology;
    public PopupConfirm PopupConfirm;

    private void OnEnable()
    {
        Instance = this;
    }

    /// <summary>
    /// Shows the key's interface text in PopupConfirm; onClose runs when it is confirmed.
    /// </summary>
    public void ShowPopup(string key, Action onClose, TextAnchor alignment)
    {
        PopupConfirm.Message.alignment = alignment;
        PopupConfirm.Show(LanguageDictionary.Instance.GetInterfaceDesc(key), onClose);
    }
}
