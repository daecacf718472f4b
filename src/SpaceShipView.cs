using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The ship panel: the player's ship, the maintenance slots and the popups of the cargo grid.
/// </summary>
public class SpaceShipView : MonoBehaviour
{
    [Serializable]
    public class UI
    {
        /// <summary>Fuel, oxygen and hull, in this order.</summary>
        public List<MaintenanceSlot> ListMaintenanceSlot = new List<MaintenanceSlot>();
        public Popup PopupRepairSlot;
        public Popup PopupDrop;
        public Popup PopupSplitOrDrop;
    }

    public static SpaceShipView Instance;

    public UI ui = new UI();
    public SpaceShip SpaceShip;
    /// <summary>False while an item moves, a maintenance runs or a contextual menu is open.</summary>
    public bool CanMoveResourceItem = true;

    private void OnEnable()
    {
        Instance = this;
    }

    private void Start()
    {
        GameplayManager.Instance.Player.SpaceShip = SpaceShip;
    }

    public void HideAllMaintenanceArrows()
    {
        foreach (MaintenanceSlot maintenanceSlot in ui.ListMaintenanceSlot)
        {
            maintenanceSlot.HideArrow();
        }
    }

    public void ShowPopupDrop()
    {
        ui.PopupDrop.Show();
    }

    public void ShowPopupSplitOrDrop()
    {
        ui.PopupSplitOrDrop.Show();
    }
}
