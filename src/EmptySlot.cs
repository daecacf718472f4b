using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Represent a slot that could be filled by a SlotItem or a ResourceItem
/// </summary>
public class EmptySlot : MonoBehaviour
{
    /// <summary> X position of the slot item in the xml file</summary>
    public int IndexX;
    /// <summary> Y position of the slot item in the xml file</summary>
    public int IndexY;
    /// <summary> Index in the xml file</summary>
    public int Index;
    /// <summary> Spaceship containing this slot</summary>
    public SpaceShip SpaceShip;
    /// <summary> Item currently shown in this empty slot </summary>
    public SlotItem Item;
    /// <summary> Previous item, used when we position the new one</summary>
    public ResourceItem PreviousItem;
    /// <summary> Button component </summary>
    public Button Button;
    /// <summary> Is this item broken or destroyed?</summary>
    public bool IsBroken;
    /// <summary> Could it host caravan slot</summary>
    public bool IsCaravanSlot;
    /// <summary> Is this component part of a prefab?</summary>
    public bool IsPrefab = true;
    public static bool _justClicked = false;
    private RectTransform _rectTransform;

    /// <summary>
    /// Runs Start lazily so comparers can read the transform before Unity has called Start.
    /// </summary>
    public RectTransform RectTransform
    {
        get
        {
            if (_rectTransform == null)
            {
                Start();
            }
            return _rectTransform;
        }
    }

    /// <summary>
    /// Get every data concerning this component
    /// </summary>
    void Start()
    {
        if (this.SpaceShip == null)
        {
            // Without an assigned ship, the slot is expected two levels below the SpaceShip.
            this.SpaceShip = transform.parent.parent.GetComponent<SpaceShip>();
        }
        _rectTransform = GetComponent<RectTransform>();
        // An Index above the ship's regular slot count marks a caravan slot; e.g. with 12 listed
        // slots, 13 qualifies and 12 does not.
        if (this.SpaceShip && this.Index > this.SpaceShip.ui.ListEmptySlot.Count)
        {
            IsCaravanSlot = true;
        }
    }

    /// <summary>
    /// Initialize the slot
    /// </summary>
    /// <param name="spaceship"></param>
    public void Init(SpaceShip spaceship)
    {
        IsPrefab = false;
        this.SpaceShip = spaceship;
    }

    /// <summary>
    /// Show the popup containing slot actions
    /// </summary>
    /// <param name="pointerData"></param>
    public void ShowPopupTechnology(BaseEventData pointerData)
    {
        if (SpaceShip == null || IsPrefab)
        {
            return;
        }
         // Only the player's ship, or an instance whose name contains "Clone", responds.
         if (SpaceShip != GameplayManager.Instance.Player.SpaceShip && !SpaceShip.name.Contains("Clone"))
        {
            return;
        }
        if (GameplayManager.Instance.Player.GameOver != Player.GameOverType.None)
        {
            return;
        }

        // Blocked while an item is moving or maintenance runs.
        if (!View.Instance.SpaceShipView.CanMoveResourceItem)
        {
            return;
        }

        GameplayManager.Instance.CurrentEmptySlot = this;
        TechnologyItem ti = GameplayManager.Instance.CurrentEmptySlot.GetComponentInChildren<TechnologyItem>();
        ResourceItem ri = GameplayManager.Instance.CurrentEmptySlot.GetComponentInChildren<ResourceItem>();
        BrokenSlotItem bsi = GameplayManager.Instance.CurrentEmptySlot.GetComponentInChildren<BrokenSlotItem>();
        // Caravan slots offer only repair, and only when broken.
        if (IsCaravanSlot)
        {
            if (bsi != null)
            {
                SpaceShipView.Instance.ui.PopupRepairSlot.Show();
            }
            return;
        }
        // Priority: technology, then broken, then build options on an empty slot; a slot holding a
        // resource opens nothing here.
        if (ti != null)
        {
            PointerEventData p = pointerData as PointerEventData;
            if (p != null && p.button == PointerEventData.InputButton.Right && !GameplayManager.Instance.Player.IsPlayingTutorial)
            {
                // Get Vector3 position of the click
                Vector3 pos = Input.mousePosition;

                // Transform it to worldPos
                Vector3 worldPos = Camera.main.ScreenToWorldPoint(pos);
                worldPos.z = 0;

                // Get RectTransform of the menu to get the sizeDelta (maybe can't be used)
                RectTransform popupRectTransform = View.Instance.ContextuelTechnologyMenu.GetComponent<RectTransform>();

                // Get the RectTransform of the canvas to get the limit at the bottom
                RectTransform canvasRectTransform = View.Instance.Canvas.GetComponent<RectTransform>();

                // Calculate maximum distane from the menu
                float YDistanceFromMenu = popupRectTransform.sizeDelta.y == 0 ? 80 : popupRectTransform.sizeDelta.y;


                // Check if the menu will be cut at the bottom, if so, add the YDistanceFromMenu
                if (worldPos.y - YDistanceFromMenu < canvasRectTransform.offsetMin.y)
                {
                    worldPos.y += YDistanceFromMenu;
                }

                // Assign the position
                View.Instance.ContextuelTechnologyMenu.transform.position = worldPos;

                // Show the menu
                View.Instance.ContextuelTechnologyMenu.ShowContextualMenuTechnology(ti);
                return;
            }
            View.Instance.PopupTechnologyOptions.Show(ti);
        }
        else if (bsi != null)
        {
            SpaceShipView.Instance.ui.PopupRepairSlot.Show();
        }
        else if (ri == null)
        {
            View.Instance.PopupTechnology.ShowPopupBuildOptions(this);
        }
    }
}
