/*
 * A draggable stack of one resource held in ship slots. PointerDown picks it up and Update makes
 * it follow the mouse. PointerUp circle-casts under it for a target slot, then merges, swaps,
 * moves, or starts maintenance. MoveToParent only records a start, and FixedUpdate eases the item
 * toward ParentSlot and settles any overflow on arrival. In a maintenance slot, FixedUpdate runs
 * ApplyMaintenance each _maintenanceDuration seconds, spending one ton per tick.
 * SpaceShipView.CanMoveResourceItem is cleared while an item moves or maintains and set again
 * afterwards, and PointerDown refuses to pick up while it is cleared.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Code.Model;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Assets.Code.Utils;

public class ResourceItem : SlotItem
{
    [System.Serializable]
    public class UI
    {
        public Image ResourceItemIcon;
        public Text Text;
        public Image DropIcon;
    }

    public UI ui;
    public float Speed;
    public int Tons;
    public Resource Resource;
    public EmptySlot EmptySlotTool;
    /// <summary>
    /// The slot held before the last ChangeParent; ApplyMaintenance sends the item back there once
    /// the stat is full.
    /// </summary>
    private EmptySlot _previousParentSlot;
    /// <summary>
    /// Positive while a move animation runs and float.MinValue after arrival. It starts at 0, so
    /// ShowDropIcon and HideDropIcon, which need a negative value, do nothing until the first move
    /// finishes.
    /// </summary>
    private float _startTimeMoving;
    private Vector2 _initialPosition;
    /// <summary>
    /// float.MaxValue means no maintenance is scheduled; any other value is the game time of the
    /// next tick.
    /// </summary>
    private float _nextMaintenance = float.MaxValue;
    private float _maintenanceDuration;
    private MaintenanceSlot _maintenanceSlot;
    private bool _isPrefab = true;
    private bool _isDropping;
    private float _clickTime;
    /// <summary>
    /// Set when maintenance stops on a full stat, so that the following arrival advances the
    /// tutorial.
    /// </summary>
    private bool _maintenanceInTutorial;

    private void Update()
    {
        if (GameplayManager.Instance.SelectedResourceItem == this && View.Instance.SpaceShipView.CanMoveResourceItem)
        {
            Vector3 pos = Input.mousePosition;
            Vector3 worldPos = Camera.main.ScreenToWorldPoint(pos);
            // Only the selected item follows the cursor, and z is zeroed so it stays on the plane
            // of the slots.
            worldPos.z = 0;
            this.transform.position = worldPos;
        }
    }

    void FixedUpdate()
    {
        if (_startTimeMoving > 0)
        {
            float distance = Vector2.Distance(_initialPosition, this.ParentSlot.transform.position);
            float timeDiff = Time.time - _startTimeMoving;
            // Duration is distance / Speed, so progress is elapsed time divided by duration. For
            // example, distance 300 and Speed 600 give 0.5 s, so after 0.25 s progress is 0.5
            // before easing. The target is read from ParentSlot on every step.
            float updatedTime = timeDiff / (distance / Speed);
            updatedTime = Mathf.Clamp(updatedTime, 0, 1);
            float easeUpdatedTime = MathOutThere.EaseOutExpo(updatedTime);
            transform.position = Vector2.Lerp(_initialPosition,this.ParentSlot.transform.position, easeUpdatedTime);
            // Arrival depends on the clamp returning exactly 1 once the duration has passed.
            if (updatedTime == 1)
            {
                _isDropping = false;
                HideDropIcon();
                _startTimeMoving = float.MinValue;
                // If the slot already held a stack and the sum is over MAX_TONS_BY_SLOT, the old
                // stack is filled to the maximum and this item keeps the rest. With a maximum of
                // 10, 7 tons arriving on 6 leave 7-10+6=3 here. This item then moves on to a
                // compatible slot, or else to EmptySlotTool, which is then cleared.
                if (this.ParentSlot.PreviousItem != null && this.ParentSlot.PreviousItem.Tons + Tons > SpaceShip.MAX_TONS_BY_SLOT)
                {
                    NewQuantity(Tons - SpaceShip.MAX_TONS_BY_SLOT + this.ParentSlot.PreviousItem.Tons);
                    this.ParentSlot.PreviousItem.NewQuantity(SpaceShip.MAX_TONS_BY_SLOT);
                    // ChangeParent had pointed the slot's Item at this item, so it is pointed back
                    // at the filled stack.
                    this.ParentSlot.Item = this.ParentSlot.PreviousItem;
                    this.ParentSlot.PreviousItem = null;
                    EmptySlot compatibleParentSlot = GameplayManager.Instance.Player.SpaceShip.GetResourceItemForNewResource(this.Resource.Type);
                    if (compatibleParentSlot != null)
                    {
                        ChangeParent(compatibleParentSlot, false);
                        MoveToParent();
                    }
                    else if (EmptySlotTool != null)
                    {
                        ChangeParent(EmptySlotTool, false);
                        MoveToParent();
                        EmptySlotTool = null;
                    }

                }
                else if (this.ParentSlot.PreviousItem != null)
                {
                    // When the sum fits, the whole amount merges into the old stack and this item
                    // is destroyed.
                    this.ParentSlot.PreviousItem.NewQuantity(this.ParentSlot.PreviousItem.Tons + Tons);
                    this.ParentSlot.Item = this.ParentSlot.PreviousItem;
                    this.ParentSlot.PreviousItem = null;
                    Destroy();
                }

                // Movement is unlocked only when nothing is being dragged and no maintenance is
                // scheduled, so it stays locked while this item feeds a maintenance slot.
                if (GameplayManager.Instance.SelectedResourceItem == null && _nextMaintenance == float.MaxValue)
                {
                    View.Instance.SpaceShipView.CanMoveResourceItem = true;
                }
                // Snaps the item exactly into the slot after the eased move.
                this.transform.SetParent(ParentSlot.transform);
                this.transform.localScale = Vector3.one;
	            this.transform.localPosition = Vector3.zero;
                if (_nextMaintenance == float.MaxValue && _maintenanceInTutorial && TutorialView.Instance != null)
                {
                    TutorialView.Instance.NextStep(10);
                }
            }
        }
        else if (_nextMaintenance < Time.time)
        {
            // This branch runs only when no move is pending, so ticks wait until the item reaches
            // the maintenance slot.
            this.ApplyMaintenance();
        }
    }

    /// <summary>
    /// Apply maintenance
    /// </summary>
    public void ApplyMaintenance()
    {
        // Reads the ship stat that matches the slot's type; any other type leaves 0, which never
        // counts as full.
        int spaceShipResource = 0;
        if (_maintenanceSlot.SpaceShipResource == SpaceShipResourceType.Fuel)
        {
            spaceShipResource = GameplayManager.Instance.Player.Fuel;
        }
        else if (_maintenanceSlot.SpaceShipResource == SpaceShipResourceType.Oxygen)
        {
            spaceShipResource = GameplayManager.Instance.Player.Oxygen;
        }
        else if (_maintenanceSlot.SpaceShipResource == SpaceShipResourceType.Hull)
        {
            spaceShipResource = GameplayManager.Instance.Player.Hull;
        }

        // At exactly 100 the stat is full. Ticks stop, the slot plays its full animation, and the
        // item heads back to the slot it came from.
        if (spaceShipResource == 100)
        {
            _maintenanceInTutorial = true;
            _nextMaintenance = float.MaxValue;
            _maintenanceSlot.ShowFull();
            ChangeParent(_previousParentSlot);
            MoveToParent();
            SoundReference.Instance.StopSound();
        }
        else
        {
            // Schedules the next tick, then takes the units per ton from the ship's
            // ResourceMaintenance entry for this resource and stat.
            _nextMaintenance = Time.time + _maintenanceDuration;
            int unit = GameplayManager.Instance.Player.SpaceShip.ListResourceMaintenance.Find(rm => rm.Resource == Resource.Type && rm.Maintenance == _maintenanceSlot.SpaceShipResource).Unit;

            if (_maintenanceSlot.SpaceShipResource == SpaceShipResourceType.Fuel)
            {
                GameplayManager.Instance.ChangeFuel(unit, unit, true);
            }
            else if (_maintenanceSlot.SpaceShipResource == SpaceShipResourceType.Oxygen)
            {
                GameplayManager.Instance.ChangeOxygen(unit, unit, true);
            }
            else if (_maintenanceSlot.SpaceShipResource == SpaceShipResourceType.Hull)
            {
                GameplayManager.Instance.ChangeHull(unit, unit, true);
            }

            // One ton is spent per tick, so a 3-ton stack gives at most three ticks before it is
            // destroyed, unless the stat reaches 100 first.
            NewQuantity(Tons - 1);
            if (Tons == 0)
            {
                _nextMaintenance = float.MaxValue;
                SoundReference.Instance.StopSound();
                // The stack is gone, so dragging is unlocked here because no arrival will unlock
                // it.
                View.Instance.SpaceShipView.CanMoveResourceItem = true;
                Destroy();
            }
        }
    }

    public void ChangeParent(EmptySlot newParentSlot, bool deleteParentReference = true)
    {
        // Passing false keeps the old slot's Item reference; merge overflow and swaps use this
        // because another item still occupies the old slot.
        if (this.ParentSlot != null && deleteParentReference)
        {
            this.ParentSlot.Item = null;
        }
        // Saved before overwriting, which gives ApplyMaintenance its slot to return to.
        _previousParentSlot = this.ParentSlot;
        this.IndexSlot = newParentSlot.Index;
        this.ParentSlot = newParentSlot;
        // The slot's first child is remembered as PreviousItem so FixedUpdate can merge on
        // arrival; if that child is not a ResourceItem, PreviousItem becomes null.
        if (this.ParentSlot.transform.childCount > 0)
        {
            this.ParentSlot.PreviousItem = this.ParentSlot.transform.GetChild(0).GetComponent<ResourceItem>();
        }
        // Item points here even when the slot holds a previous stack; FixedUpdate restores it
        // after a merge.
        this.ParentSlot.Item = this;
    }

    public void MoveToParent()
    {
        // Locks dragging for every item until this one arrives; the animation starts from the
        // current world position.
        View.Instance.SpaceShipView.CanMoveResourceItem = false;
        _startTimeMoving = Time.time;
        _initialPosition = transform.position;
    }

    public void Init(EmptySlot parentSlot, ResourceType resourceType, int tons)
    {
        // Cleared so that PointerUp handles this instance.
        _isPrefab = false;
        // A null slot leaves the item slotless until ChangeParent is called.
        if (parentSlot != null)
        {
            this.IndexSlot = parentSlot.Index;
            this.ParentSlot = parentSlot;
            this.ParentSlot.Item = this;
            _previousParentSlot = this.ParentSlot;
        }
        this.Resource = Data.Instance.Resources.Find(r => r.Type == resourceType);
        Tons = tons;
        ui.ResourceItemIcon.sprite = this.Resource.Icon;
        ui.Text.text = tons.ToString();
        transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Send the object to the bottom cargo
    /// </summary>
    public void SendToCargo()
    {
        // transfert resources from parent slot to cargo
        int missing = GameplayManager.Instance.Player.SpaceShip.AddResource(this.Resource.Type, this.Tons);

        // The count AddResource returns becomes this stack's quantity. Zero or less destroys the
        // item.
        if (missing > 0)
        {
            this.NewQuantity(missing);
        }
        else
        {
            // no more resources, destroy self
            this.Destroy();
        }
    }

    public void PointerDown(BaseEventData pointerData)
    {
        // Shift-click sends the stack to cargo at once, ahead of the movement-lock check.
        if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
        {
            SendToCargo();
            return;
        }

        // No pick-up during an animation or while another item holds the lock.
        if (_startTimeMoving > 0 || !View.Instance.SpaceShipView.CanMoveResourceItem)
        {
            return;
        }
        PointerEventData p = pointerData as PointerEventData;
        // A right-click is ignored here so that PointerUp can open the context menu.
        if (p != null && p.button == PointerEventData.InputButton.Right && !GameplayManager.Instance.Player.IsPlayingTutorial)
        {
            return;
        }
        _clickTime = Time.time;
        GameplayManager.Instance.SelectedResourceItem = this;
        GameplayManager.Instance.CurrentEmptySlot = this.ParentSlot;
        // Detaches the item from its slot so Update can move it; the slot's Item still points
        // here.
        this.transform.SetParent(View.Instance.SpaceShipMovingResourceItemView);
        if (this.ParentSlot.Button != null)
        {
            Button slotButton = this.ParentSlot.Button;
            // Fades the slot button back to its normal color.
            slotButton.targetGraphic.CrossFadeColor(slotButton.colors.normalColor, slotButton.colors.fadeDuration, false, true);
        }
        // Show the arrows of the maintenance slots accepting this resource
        if (View.Instance.SpaceShipPanelView.gameObject.activeInHierarchy)
        {
            // Arrows appear only on maintenance slots whose stat lists this resource; PointerUp
            // hides them all again.
            List<MaintenanceSlot> compatibleMaintenanceSlots = View.Instance.SpaceShipView.ui.ListMaintenanceSlot.FindAll(m => GameplayManager.Instance.Player.SpaceShip.ListResourceMaintenance.Exists(rm => rm.Maintenance == m.SpaceShipResource && rm.Resource == this.Resource.Type));
            foreach (MaintenanceSlot compatibleMaintenanceSlot in compatibleMaintenanceSlots)
            {
                compatibleMaintenanceSlot.ShowArrow();
            }
        }
    }

    public void PointerUp(BaseEventData pointerData)
    {
        // Instances that never went through Init ignore releases.
        if (_isPrefab)
        {
            return;
        }

        if (_startTimeMoving > 0 || !View.Instance.SpaceShipView.CanMoveResourceItem)
        {
            return;
        }
        View.Instance.SpaceShipView.HideAllMaintenanceArrows();
        PointerEventData p = pointerData as PointerEventData;
        // A right-click on an item still sitting in its slot, not one being dragged, opens the
        // resource context menu at the cursor.
        if (p != null && p.button == PointerEventData.InputButton.Right && !GameplayManager.Instance.Player.IsPlayingTutorial && this.transform.parent != View.Instance.SpaceShipMovingResourceItemView)
        {
            // Get Vector3 position of the click
            Vector3 pos = Input.mousePosition;

            // Transform it to worldPos
            Vector3 worldPos = Camera.main.ScreenToWorldPoint(pos);
            worldPos.z = 0;

            // Get RectTransform of the menu to get the sizeDelta (maybe can't be used)
            RectTransform popupRectTransform = View.Instance.ContextuelResourceMenu.GetComponent<RectTransform>();

            // Get the RectTransform of the canvas to get the limit at the bottom
            RectTransform canvasRectTransform = View.Instance.Canvas.GetComponent<RectTransform>();
            
            // Calculate maximum distane from the menu
            float YDistanceFromMenu = popupRectTransform.sizeDelta.y == 0? 155: popupRectTransform.sizeDelta.y;


            // Check if the menu will be cut at the bottom, if so, add the YDistanceFromMenu
            if (worldPos.y - YDistanceFromMenu < canvasRectTransform.offsetMin.y)
            {
                // A menu with no measured height uses 155. If the menu would drop below the canvas
                // bottom it is moved up by that amount: a click at y=100 with offsetMin.y 0 gives
                // 100-155=-55, so y becomes 255.
                worldPos.y += YDistanceFromMenu;
            }

            // Assign the position
            View.Instance.ContextuelResourceMenu.transform.position = worldPos;

            // Show the menu
            View.Instance.ContextuelResourceMenu.ShowContextualMenuResource(this);
            SoundReference.Instance.PlayButtonPush();
            return;
        }
        // Any other right-click release is ignored.
        if (p != null && p.button == PointerEventData.InputButton.Right)
        {
            return;
        }
        // Only the item picked up in PointerDown handles the release.
        if (GameplayManager.Instance.SelectedResourceItem != this)
        {
            return;
        }
        SoundReference.Instance.PlayButtonPush();
        if (!GameplayManager.Instance.Player.IsPlayingTutorial)
        {
            // An item flagged for dropping opens the drop popup instead of being placed.
            if (_isDropping)
            {
                View.Instance.SpaceShipView.ShowPopupDrop();
                return;
            }
            // A release within 0.2 s counts as a click. The item returns to its slot and the
            // split-or-drop popup opens, and the selection stays set for that popup.
            if (Time.time - _clickTime < 0.2f && this.ParentSlot != null && this.ParentSlot.SpaceShip != null)
            {
                MoveToParent();
                View.Instance.SpaceShipView.ShowPopupSplitOrDrop();
                return;
            }    
        }    
        // The item starts returning to its own slot. Because FixedUpdate reads ParentSlot on every
        // step, a later ChangeParent in this method redirects that move. Clearing CurrentEmptySlot
        // means that if no target is found, the item just goes home.
        MoveToParent();
        GameplayManager.Instance.SelectedResourceItem = null;
        GameplayManager.Instance.CurrentEmptySlot = null;
        CircleCollider2D c = GetComponent<CircleCollider2D>();
        // The zero-direction cast collects every collider overlapping the item's circle.
        RaycastHit2D[] rch = Physics2D.CircleCastAll(transform.position,c.radius, Vector2.zero);
        bool isEmptySlotFound = false;
        if (rch != null && rch.Length >0)
        {
            foreach (RaycastHit2D hit in rch)
            {
                if (hit.collider != null)
                {
                    if (!isEmptySlotFound)
                    {
                        EmptySlot emptySlot = hit.transform.GetComponent<EmptySlot>();
                        if (emptySlot != null)
                        {
                            TechnologyItem technologyItem = null;
                            BrokenSlotItem brokenSlotItem = null;
                            if (emptySlot.transform.childCount > 0)
                            {
                                technologyItem = emptySlot.transform.GetChild(0).GetComponent<TechnologyItem>();
                                brokenSlotItem = emptySlot.transform.GetChild(0).GetComponent<BrokenSlotItem>();
                            }
                            // The first hit slot whose first child is neither a technology nor a
                            // broken slot becomes the target; slots holding a ResourceItem still
                            // qualify, which allows merges and swaps.
                            if (technologyItem == null && brokenSlotItem == null)
                            {
                                isEmptySlotFound = true;
                                GameplayManager.Instance.CurrentEmptySlot = emptySlot;
                            }
                        }
                    }
                }
            }
            
        }
        if (GameplayManager.Instance.CurrentEmptySlot != null)
        {
            MaintenanceSlot maintenanceSlot = GameplayManager.Instance.CurrentEmptySlot as MaintenanceSlot;
            // Maintenance starts only if the ship lists this resource for that slot's stat;
            // otherwise nothing is chosen and the item returns home.
            if(maintenanceSlot != null && GameplayManager.Instance.Player.SpaceShip.ListResourceMaintenance.Exists(rm => rm.Resource == this.Resource.Type && rm.Maintenance == maintenanceSlot.SpaceShipResource))
            {
                StartMaintenance();
                
            }
            else if (maintenanceSlot == null && !GameplayManager.Instance.Player.IsPlayingTutorial)
            {
                // Normal slots are handled only outside the tutorial.
                ResourceItem resourceItemToSwap = GameplayManager.Instance.CurrentEmptySlot.GetComponentInChildren<ResourceItem>();
                if (resourceItemToSwap != null && resourceItemToSwap != this)
                {
                    if (resourceItemToSwap.Resource.Type == this.Resource.Type)
                    {
                        // On overflow the target is filled to the maximum and this item keeps the
                        // remainder, moving it to a free ship slot when GetEmptySlot finds one.
                        // Otherwise it keeps returning to its original slot.
                        if (resourceItemToSwap.Tons + Tons > SpaceShip.MAX_TONS_BY_SLOT)
                        {
                            NewQuantity(Tons-SpaceShip.MAX_TONS_BY_SLOT + resourceItemToSwap.Tons);
                            resourceItemToSwap.NewQuantity(SpaceShip.MAX_TONS_BY_SLOT);
                            if (resourceItemToSwap.ParentSlot.SpaceShip != null)
                            {
                                EmptySlot emptySlot = resourceItemToSwap.ParentSlot.SpaceShip.GetEmptySlot();
                                if (emptySlot != null)
                                {
                                    ChangeParent(emptySlot);
                                    MoveToParent();
                                }
                            }
                        }
                        else
                        {
                            // The whole stack fits, so it merges and this item is destroyed, with
                            // dragging unlocked at once because its move will never finish.
                            resourceItemToSwap.NewQuantity(resourceItemToSwap.Tons + Tons);
                            View.Instance.SpaceShipView.CanMoveResourceItem = true;
                            Destroy();
                        }
                    }
                    else
                    {
                        // A different type swaps places. The other stack goes to this item's
                        // current slot, which must happen before this item's ParentSlot changes,
                        // and is animated from the moving layer.
                        resourceItemToSwap.ChangeParent(this.ParentSlot);
                        resourceItemToSwap.MoveToParent();
                        resourceItemToSwap.transform.SetParent(View.Instance.SpaceShipMovingResourceItemView);
                        ChangeParent(GameplayManager.Instance.CurrentEmptySlot, false);
                    }
                }
                else
                {
                    // An empty target: move there and clear the old slot's Item.
                    ChangeParent(GameplayManager.Instance.CurrentEmptySlot);
                }
            }
        }
    }

    /// <summary>
    /// Prepare the object and trigger the animation to start a maintenance
    /// </summary>
    public void StartMaintenance()
    {
        // Called from PointerUp only when CurrentEmptySlot is a compatible MaintenanceSlot.
        MaintenanceSlot maintenanceSlot = GameplayManager.Instance.CurrentEmptySlot as MaintenanceSlot;
        ChangeParent(GameplayManager.Instance.CurrentEmptySlot);
        MoveToParent();
        // The first tick is timed from the drop, but FixedUpdate holds ticks until the move
        // finishes.
        _nextMaintenance = Time.time + _maintenanceDuration;
        _maintenanceSlot = maintenanceSlot;
        View.Instance.SpaceShipView.CanMoveResourceItem = false;

        // ApplyMaintenance stops the sound played here when maintenance ends.
        if (_maintenanceSlot.SpaceShipResource == SpaceShipResourceType.Fuel)
        {
            SoundReference.Instance.PlayFuel();
        }
        else if (_maintenanceSlot.SpaceShipResource == SpaceShipResourceType.Oxygen)
        {
            SoundReference.Instance.PlayOxygen();
        }
        else if (_maintenanceSlot.SpaceShipResource == SpaceShipResourceType.Hull)
        {
            SoundReference.Instance.PlayHull();
        }
    }

    public void NewQuantity(int remainingQuantity)
    {
        // Keeps the label in step with Tons for every quantity change after Init.
        Tons = remainingQuantity;
        ui.Text.text = remainingQuantity.ToString();
    }

    public void ShowDropIcon()
    {
        // Acts only after a move has completed. It does nothing during a move or before the first
        // one, since the start value of 0 is not negative.
        if(_startTimeMoving < 0)
        {
            _isDropping = true;
            ui.DropIcon.gameObject.SetActive(true);
        }
        
    }

    public void HideDropIcon()
    {
        // The same guard as ShowDropIcon; FixedUpdate clears _isDropping directly before calling
        // this.
        if (_startTimeMoving < 0)
        {
            _isDropping = false;
            ui.DropIcon.gameObject.SetActive(false);
        }
    }
}
