/*
 * Drives a pop-up menu for a resource item or a technology item on the ship screen. A Show method
 * activates the object, plays the "Show" animation, makes its canvas group block raycasts and
 * stores the target: the resource goes in GameplayManager.SelectedResourceItem and the technology
 * in _technologyItem. It then turns buttons on or off according to what the player can do. The
 * button handlers act on that stored target, so a Show call must come first. While the menu is
 * open SpaceShipView.CanMoveResourceItem is false, and the handlers or HideContextualMenu(true)
 * set it back.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using Assets.Code.Model;

public class ContextualMenu : MonoBehaviour
{
    public Animator Animator;
    public UIResource uiResource;
    public UITechnology uiTechnology;
    /// <summary>
    /// Target of the technology handlers; set only by ShowContextualMenuTechnology.
    /// </summary>
    TechnologyItem _technologyItem;

    #region UIdefinition
    /// <summary>
    /// Inspector-assigned references for the resource layout; the technology group below follows
    /// the same pattern.
    /// </summary>
    [System.Serializable]
    public class UIResource
    {

        public RectTransform UseFuelButton;
        public RectTransform UseOxygenButton;
        public RectTransform UseHullButton;
        public RectTransform SendToCargoButton;
        public RectTransform SplitButton;
        public CanvasGroup CanvasGroup;
    }
    [System.Serializable]
    public class UITechnology
    {
        public RectTransform RepairButton;
        public RectTransform RepairOmegaButton;
        public Image[] ResourceRepairIcon;
        public Text[] ResourceRepairText;
        public Image[] ResourceDismantleIcon;
        public Text[] ResourceDismantleText;
        public CanvasGroup CanvasGroup;
    }
    #endregion

    private void Update()
    {
        // Any click or touch outside the menu's rectangle closes it and re-enables dragging.
        // Touches are tested with Input.mousePosition. Click flags last one frame, so they are
        // read here and not in the physics step.
        if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1) || Input.touchCount > 0)
        {
            RectTransform uiRect = this.GetComponent<RectTransform>();
            // CameraGUI is the camera used to test the pointer against the menu rect; passing true
            // also clears GameplayManager.SelectedResourceItem.
            if (!RectTransformUtility.RectangleContainsScreenPoint(uiRect, Input.mousePosition, View.Instance.CameraGUI))
            {

                this.HideContextualMenu(true);
            }
        }
    }


    #region Resource
    public void ShowContextualMenuResource(ResourceItem resourceItem)
    {
        this.gameObject.SetActive(true);

        Animator.Play("Show");
        uiResource.CanvasGroup.blocksRaycasts = true;
        View.Instance.SpaceShipView.CanMoveResourceItem = false;
        GameplayManager.Instance.SelectedResourceItem = resourceItem;

        Resource r = resourceItem.Resource;
        // Use buttons appear only in the ship view, each one only when the ship's maintenance list
        // pairs this resource type with that maintenance kind; a type listed only for Oxygen shows
        // just the oxygen button.
        if (View.Instance.CurrentView == View.Instance.SpaceShipView.transform)
        {
            uiResource.UseFuelButton.gameObject.SetActive(GameplayManager.Instance.Player.SpaceShip.ListResourceMaintenance.Exists(rm => rm.Resource == r.Type && rm.Maintenance == SpaceShipResourceType.Fuel));
            uiResource.UseOxygenButton.gameObject.SetActive(GameplayManager.Instance.Player.SpaceShip.ListResourceMaintenance.Exists(rm => rm.Resource == r.Type && rm.Maintenance == SpaceShipResourceType.Oxygen));
            uiResource.UseHullButton.gameObject.SetActive(GameplayManager.Instance.Player.SpaceShip.ListResourceMaintenance.Exists(rm => rm.Resource == r.Type && rm.Maintenance == SpaceShipResourceType.Hull));
        }
        else
        {
            uiResource.UseFuelButton.gameObject.SetActive(false);
            uiResource.UseOxygenButton.gameObject.SetActive(false);
            uiResource.UseHullButton.gameObject.SetActive(false);
        }

        // A slot with no SpaceShip holds an item outside the ship, and only such items get the
        // send-to-cargo button.
        if (resourceItem.ParentSlot.SpaceShip == null)
        {
            uiResource.SendToCargoButton.gameObject.SetActive(true);
        }
        else
        {
            uiResource.SendToCargoButton.gameObject.SetActive(false);
        }

        bool IsSplitable = false;
        // Splitting needs more than 1 ton, a ship slot and a free slot in that ship; a 1-ton item
        // or a full ship hides the button.
        if (resourceItem.Tons > 1 && resourceItem.ParentSlot.SpaceShip != null)
        {
            EmptySlot emptySlot = resourceItem.ParentSlot.SpaceShip.GetEmptySlot();
            if (emptySlot != null)
                IsSplitable = true;
        }
        uiResource.SplitButton.gameObject.SetActive(IsSplitable);


    }

    public void ShowContextualMenuTechnology(TechnologyItem technologyItem)
    {
        this.gameObject.SetActive(true);

        Animator.Play("Show");
        uiTechnology.CanvasGroup.blocksRaycasts = true;
        _technologyItem = technologyItem;
        Technology technology = technologyItem.Technology;

        //repair
        if (!technologyItem.IsWorking && technologyItem.Technology.Type != TechnologyType.Embryo)
        {
            // Icons 0 and 1 are reset first. ToRepair entries index the icon and text arrays
            // directly, so each array needs at least as many elements as there are entries.
            uiTechnology.ResourceRepairIcon[0].gameObject.SetActive(false);
            uiTechnology.ResourceRepairIcon[1].gameObject.SetActive(false);

            //normal repare
            int repare = 0;
            for (int i = 0; i < technology.ToRepair.Count; i++)
            {
                Resource r = Data.Instance.Resources.Find(tr => tr.Type == technology.ToRepair[i].ResourceType);

                // Only affordable entries show their icon and quantity: with two needs where only
                // the first is held, repare becomes 1, the button shows and only icon 0 is
                // visible.
                if (_technologyItem.ParentSlot.SpaceShip.HasResourceQuantity(technology.ToRepair[i].ResourceType, technology.ToRepair[i].Quantity))
                {
                    repare += 1;
                    uiTechnology.RepairButton.gameObject.SetActive(true);
                    uiTechnology.ResourceRepairIcon[i].sprite = r.IconBuild;
                    uiTechnology.ResourceRepairText[i].text = technology.ToRepair[i].Quantity.ToString();
                    uiTechnology.ResourceRepairIcon[i].gameObject.SetActive(true);
                }

            }
            if (repare > 0)
            {
                uiTechnology.RepairButton.gameObject.SetActive(true);
            }
            else
            {
                uiTechnology.RepairButton.gameObject.SetActive(false);
            }

            //omega repaire
            if (_technologyItem.ParentSlot.SpaceShip.HasResourceQuantity(ResourceType.Omega, 1))
            {
                // The Omega repair needs at least one unit of Omega in the ship; the button is
                // resized after it is activated.
                uiTechnology.RepairOmegaButton.gameObject.SetActive(true);
                uiTechnology.RepairOmegaButton.GetComponent<SizeFitter>().UpdateSize();
            }
            else
            {
                uiTechnology.RepairOmegaButton.gameObject.SetActive(false);
            }
        }
        else
        {
            uiTechnology.RepairButton.gameObject.SetActive(false);
            uiTechnology.RepairOmegaButton.gameObject.SetActive(false);
        }

        //scavenge
        uiTechnology.ResourceDismantleIcon[0].gameObject.SetActive(false);
        uiTechnology.ResourceDismantleIcon[1].gameObject.SetActive(false);
        for (int i = 0; i < technology.ToScavenge.Count; i++)
        {
            Resource r = Data.Instance.Resources.Find(tr => tr.Type == technology.ToScavenge[i].ResourceType);

            uiTechnology.ResourceDismantleIcon[i].gameObject.SetActive(true);
            uiTechnology.ResourceDismantleIcon[i].sprite = r.IconBuild;
            uiTechnology.ResourceDismantleText[i].text = technology.ToScavenge[i].Quantity.ToString();
        }

        
    }

    /// <summary>
    /// Only plays the Hide animation, so the object stays active. With the default false, dragging
    /// stays locked and the selection is kept.
    /// </summary>
    public void HideContextualMenu(bool canMoveResourceItem = false)
    {
        if (uiTechnology.CanvasGroup != null)
        {
            uiTechnology.CanvasGroup.blocksRaycasts = false;
        }
        if (uiResource.CanvasGroup != null)
        {
            uiResource.CanvasGroup.blocksRaycasts = false;
        }

        View.Instance.SpaceShipView.CanMoveResourceItem = canMoveResourceItem;
        if (canMoveResourceItem)
            GameplayManager.Instance.SelectedResourceItem = null;

        Animator.Play("Hide");
    }

    /// <summary>
    /// Deactivates the object at once, without animation, and leaves the dragging flag and the
    /// selection unchanged.
    /// </summary>
    public void Hide()
    {
        if (uiTechnology.CanvasGroup != null)
        {
            uiTechnology.CanvasGroup.blocksRaycasts = false;
        }
        if (uiResource.CanvasGroup != null)
        {
            uiResource.CanvasGroup.blocksRaycasts = false;
        }

        this.gameObject.SetActive(false);
    }

    public void UseForFuel()
    {
        GameplayManager.Instance.SelectedResourceItem.transform.SetParent(View.Instance.SpaceShipMovingResourceItemView);
        // Fuel, oxygen and hull use maintenance slots 0, 1 and 2. The slot is placed in
        // CurrentEmptySlot before StartMaintenance runs, and the selection is cleared afterwards.
        GameplayManager.Instance.CurrentEmptySlot = View.Instance.SpaceShipView.ui.ListMaintenanceSlot[0];
        GameplayManager.Instance.SelectedResourceItem.StartMaintenance();
        GameplayManager.Instance.SelectedResourceItem = null;
    }

    public void UseForOxygen()
    {
        GameplayManager.Instance.SelectedResourceItem.transform.SetParent(View.Instance.SpaceShipMovingResourceItemView);
        GameplayManager.Instance.CurrentEmptySlot = View.Instance.SpaceShipView.ui.ListMaintenanceSlot[1];
        GameplayManager.Instance.SelectedResourceItem.StartMaintenance();
        GameplayManager.Instance.SelectedResourceItem = null;
    }

    public void UseForHull()
    {
        GameplayManager.Instance.SelectedResourceItem.transform.SetParent(View.Instance.SpaceShipMovingResourceItemView);
        GameplayManager.Instance.CurrentEmptySlot = View.Instance.SpaceShipView.ui.ListMaintenanceSlot[2];
        GameplayManager.Instance.SelectedResourceItem.StartMaintenance();
        GameplayManager.Instance.SelectedResourceItem = null;
    }

    public void SendToCargo()
    {
        // Dragging is restored before the null check, so it comes back even when nothing is
        // selected.
        View.Instance.SpaceShipView.CanMoveResourceItem = true;
        if (GameplayManager.Instance.SelectedResourceItem == null)
            return;
        // If the ship has no slot for this resource type the item stays where it is, but the
        // selection is still cleared.
        EmptySlot emptySlot = GameplayManager.Instance.Player.SpaceShip.GetResourceItemForNewResource(GameplayManager.Instance.SelectedResourceItem.Resource.Type);
        if (emptySlot != null)
        {
            // The old slot is stored in EmptySlotTool before ChangeParent moves the item to its
            // new slot.
            GameplayManager.Instance.SelectedResourceItem.EmptySlotTool = GameplayManager.Instance.SelectedResourceItem.ParentSlot;
            GameplayManager.Instance.SelectedResourceItem.transform.SetParent(View.Instance.SpaceShipMovingResourceItemView);
            GameplayManager.Instance.SelectedResourceItem.ChangeParent(emptySlot, true);
            GameplayManager.Instance.SelectedResourceItem.MoveToParent();
        }
        GameplayManager.Instance.SelectedResourceItem = null;
    }

    #endregion

    #region Technology

    public void RepareTechnology()
    {
        View.Instance.SpaceShipView.CanMoveResourceItem = true;

        // The repair itself is done by the ship, and the popup key is shown without checking the
        // result.
        _technologyItem.ParentSlot.SpaceShip.RepareTechnology(_technologyItem);

        View.Instance.ShowPopup("repairCompleted", null, TextAnchor.UpperCenter);

    }

    public void RepareTechnologyWithOmega()
    {
        View.Instance.SpaceShipView.CanMoveResourceItem = true;

        _technologyItem.ParentSlot.SpaceShip.RepareTechnologyWithOmega(_technologyItem);

        View.Instance.ShowPopup("repairCompleted", null, TextAnchor.UpperCenter);

    }

    public void DismantleTechnology()
    {
        // The SpaceFolder achievement is unlocked before Destroy(false) removes the item.
        if(_technologyItem.Technology.Type== TechnologyType.SpaceFolder)
        {
            AchievementManager.Instance.UnlockAchievement(AchievementType.DismantleSpaceFolder);
        }

        View.Instance.SpaceShipView.CanMoveResourceItem = true;
        SoundReference.Instance.PlayDismontle();
        _technologyItem.Destroy(false);
    }

    public void ShowTechnologyInformations()
    {
        View.Instance.SpaceShipView.CanMoveResourceItem = true;
        View.Instance.PopupTechnologyOptions.Show(_technologyItem);
    }

    #endregion
}
