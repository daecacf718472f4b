/*
 * Exercises the ship view: slot clicks, dragging, swapping and merging resource stacks, filling
 * maintenance gauges and the two contextual menus. L and R are left and right pointer events; Drag
 * moves the host mouse from a stack to a slot over twelve frames and then waits, and Click hides
 * all popups before clicking so its result names only what that click opened. Checks read which
 * slot transform parents a stack, stack tonnage, and the shared CanMoveResourceItem flag that
 * locks moving while a fill or a menu is active.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class ShipJobsTests
{
    static readonly PointerEventData L = new PointerEventData(), R = new PointerEventData { button = PointerEventData.InputButton.Right };

    static ResourceItem Stack(string name) => Game.Find<ResourceItem>(name);
    static EmptySlot Slot(string name) => Game.Find<EmptySlot>(name);
    static Player Player => GameplayManager.Instance.Player;
    static bool CanMove => SpaceShipView.Instance.CanMoveResourceItem;
    static void Mouse(float x, float y) => Host.MousePosition = new Vector3(x, y, 0f);

    /// <summary>
    /// Pointer down happens over the stack and pointer up over the target slot; the trailing
    /// frames, fifty by default, let a move or merge finish before callers inspect parents and
    /// tons.
    /// </summary>
    static void Drag(ResourceItem item, string slot, int frames = 50)
    {
        Host.MousePosition = item.transform.position;
        item.PointerDown(L);
        Host.MousePosition = Slot(slot).transform.position;
        Host.Frame(12);
        item.PointerUp(L);
        Host.Frame(frames);
    }

    static string Click(string slot, PointerEventData button = null)
    {
        PopupManager.Instance.Popups.ToList().ForEach(p => p.Hide());
        Slot(slot).ShowPopupTechnology(button ?? L);
        // Popup names are joined with commas; an empty string means the click opened nothing.
        return string.Join(",", PopupManager.Instance.Popups.Select(p => p.name));
    }

    static bool Shown(string name) => Game.Find<Transform>(name).gameObject.activeSelf;

    [Fact]
    public void SlotClickOpensWhatTheSlotHolds()
    {
        Game.InGame();
        View view = View.Instance;
        // Slot7 holds the SpaceFolder technology, so a left click opens the options popup bound to
        // that item.
        Assert.Equal("PopupTechnologyOptions", Click("Slot7"));
        Assert.Same(Game.Find<TechnologyItem>("SpaceFolder"), view.PopupTechnologyOptions.TechnologyItem);
        Mouse(700f, 30f);
        // A right click opens the contextual technology menu and no popup. With the pointer at y
        // 30 the menu appears at y 110, while at y 300 it stays at the pointer, so low positions
        // are raised.
        Assert.Equal("", Click("Slot7", R));
        Assert.True(view.ContextuelTechnologyMenu.gameObject.activeSelf);
        Assert.Equal(new Vector3(700f, 110f, 0f), view.ContextuelTechnologyMenu.transform.position);
        Mouse(700f, 300f);
        Click("Slot7", R);
        Assert.Equal(new Vector3(700f, 300f, 0f), view.ContextuelTechnologyMenu.transform.position);
        // A slot needing repair opens the repair popup; clicking it again still leaves a single
        // popup.
        Assert.Equal("PopupRepairSlot", Click("Slot9"));
        Slot("Slot9").ShowPopupTechnology(L);
        Assert.Single(PopupManager.Instance.Popups);
        // An empty slot opens the technology popup bound to that slot, while Slot1, which holds a
        // resource stack, opens nothing.
        Assert.Equal("PopupTechnology", Click("Slot10"));
        Assert.Same(Slot("Slot10"), view.PopupTechnology.EmptySlot);
        Assert.Equal("", Click("Slot1"));
        Assert.Equal("PopupRepairSlot", Click("CaravanSlot"));
        // After the caravan item is destroyed and a frame passes, its slot opens nothing.
        Slot("CaravanSlot").Item.Destroy();
        Host.Frame();
        Assert.Equal("", Click("CaravanSlot"));
    }

    [Fact]
    public void SlotClickOpensNothingOffTheShipAtGameOverOrWhileAStackMoves()
    {
        Game.InGame();
        // The cargo slot opens nothing, and neither does a slot flagged as a prefab.
        Assert.Equal("", Click("CargoSlot"));
        EmptySlot slot = Slot("Slot10");
        slot.IsPrefab = true;
        Assert.Equal("", Click("Slot10"));
        slot.IsPrefab = false;
        // A slot tied to another SpaceShip opens nothing while that ship is named Other, but the
        // same ship named Other(Clone) lets the popup open.
        slot.SpaceShip = new GameObject("Other").AddComponent<SpaceShip>();
        Assert.Equal("", Click("Slot10"));
        slot.SpaceShip.name = "Other(Clone)";
        Assert.Equal("PopupTechnology", Click("Slot10"));
        // Any game-over state other than None blocks the click, and so does CanMoveResourceItem
        // being false.
        Player.GameOver = (Player.GameOverType)1;
        Assert.Equal("", Click("Slot9"));
        Player.GameOver = Player.GameOverType.None;
        SpaceShipView.Instance.CanMoveResourceItem = false;
        Assert.Equal("", Click("Slot9"));
    }

    [Fact]
    public void StacksAreDraggedMovedSwappedMergedClickedDroppedAndShiftSentToCargo()
    {
        Game.InGame();
        ResourceItem h12 = Stack("Slot1Stack"), h15 = Stack("Slot2Stack"), iron = Stack("Slot3Stack");
        // After pointer down the stack follows the mouse within one frame; released away from any
        // slot twelve frames later, it parks in the empty Slot10 and Slot1 becomes empty.
        h12.PointerDown(L);
        Mouse(500f, 500f);
        Host.Frame();
        Assert.Equal(new Vector3(500f, 500f, 0f), h12.transform.position);
        Host.Frame(11);
        h12.PointerUp(L);
        Host.Frame(2);
        Assert.Same(Slot("Slot10").transform, h12.transform.parent);
        Assert.Null(Slot("Slot1").Item);
        Assert.True(CanMove);

        // Dropping onto a slot holding a different resource swaps them: the iron stack from Slot3
        // moves to Slot10.
        Drag(h12, "Slot3");
        Assert.Same(Slot("Slot3").transform, h12.transform.parent);
        Assert.Same(Slot("Slot10").transform, iron.transform.parent);
        Assert.True(CanMove);

        // Dropping onto the same resource merges up to 20 tons: Slot2 ends with 20, the dragged
        // stack keeps the remaining 7 and is placed in Slot1.
        Drag(h12, "Slot2");
        Assert.Equal(20, h15.Tons);
        Assert.Equal(7, h12.Tons);
        Assert.Same(Slot("Slot1").transform, h12.transform.parent);

        // With Slot2 set to 13, the dragged 7 make exactly 20, so the dragged stack is destroyed,
        // which Unity's == null reports, and Slot1 is left empty.
        h15.NewQuantity(13);
        Drag(h12, "Slot2");
        Assert.Equal(20, h15.Tons);
        Assert.True(h12 == null);
        Assert.Null(Slot("Slot1").Item);
        Assert.True(CanMove);

        // Releasing while the drop icon shows opens the drop popup; releasing without it opens the
        // split-or-drop popup after thirty frames and leaves the stack in place.
        iron.PointerDown(L);
        iron.ShowDropIcon();
        iron.PointerUp(L);
        Assert.True(SpaceShipView.Instance.ui.PopupDrop.IsVisible);
        iron.HideDropIcon();
        iron.PointerUp(L);
        Host.Frame(30);
        Assert.True(SpaceShipView.Instance.ui.PopupSplitOrDrop.IsVisible);
        Assert.Same(Slot("Slot10").transform, iron.transform.parent);

        // Holding left shift, a pointer down on the cargo stack sends it in one frame to the free
        // Slot1 with 8 tons and empties the cargo slot.
        Host.HeldKeys.Add(KeyCode.LeftShift);
        Stack("CargoSlotStack").PointerDown(L);
        Host.Frame();
        Assert.Equal(8, ((ResourceItem)Slot("Slot1").Item).Tons);
        Assert.Null(Slot("CargoSlot").Item);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void MaintenanceRaisesTheGaugeUntilFullOrUsedUp(bool tutorial)
    {
        Game.InGame(tutorial: tutorial);
        MaintenanceSlot fuel = (MaintenanceSlot)Slot("FuelSlot");
        AudioSource sound = SoundReference.Instance.AudioSource;
        // This stack is refused by the fuel slot: it returns to Slot6 and fuel stays at 60.
        Drag(Stack("Slot6Stack"), "FuelSlot");
        Assert.Same(Slot("Slot6").transform, Stack("Slot6Stack").transform.parent);
        Assert.Equal(60, Player.Fuel);

        ResourceItem h12 = Stack("Slot1Stack");
        // Picking up a stack shows the arrow only on the gauge slot that accepts it, and releasing
        // hides it.
        h12.PointerDown(L);
        Assert.True(fuel.ui.ArrowAnimator.GetBool("Show"));
        Assert.False(((MaintenanceSlot)Slot("HullSlot")).ui.ArrowAnimator.GetBool("Show"));
        Host.MousePosition = fuel.transform.position;
        Host.Frame(12);
        h12.PointerUp(L);
        Assert.False(fuel.ui.ArrowAnimator.GetBool("Show"));
        // Three frames after release a looping fuel sound plays and moving is locked; twenty
        // frames later fuel has gone from 60 to 84, the stack is used up, moving is unlocked and
        // the sound has stopped.
        Host.Frame(3);
        Assert.True(sound.isPlaying && sound.loop && sound.clip.name == "Fuel");
        Assert.False(CanMove);
        Host.Frame(20);
        Assert.Equal(84, Player.Fuel);
        Assert.True(h12 == null && CanMove && !sound.isPlaying);

        // From 84 the next stack gives only the 16 needed to reach 100; it keeps 7 tons, returns
        // to Slot2 and the gauge enters its Full state.
        Drag(Stack("Slot2Stack"), "FuelSlot");
        Assert.Equal(100, Player.Fuel);
        Assert.Equal("Full", fuel.ui.FullAnimator.State);
        Assert.Same(Slot("Slot2").transform, Stack("Slot2Stack").transform.parent);
        Assert.Equal(7, Stack("Slot2Stack").Tons);
        Assert.True(CanMove && !sound.isPlaying);
        Assert.Equal(tutorial, Game.Find<TutorialView>("Tutorial").gameObject.activeSelf);
        Assert.Equal(tutorial ? "The gauge is full. Well done!" : "", Game.Find<TutorialView>("Tutorial").Message.text);
    }

    [Fact]
    public void ResourceMenuShowsTheButtonsOfItsStackUsesSendsAndClosesOnAPressOutside()
    {
        Game.InGame();
        ContextualMenu menu = View.Instance.ContextuelResourceMenu;
        Mouse(400f, 100f);
        ResourceItem h12 = Stack("Slot1Stack");
        h12.PointerDown(R);
        h12.PointerUp(R);
        // With the pointer at (400, 100) the resource menu is placed at (400, 260).
        Assert.Equal(new Vector3(400f, 260f, 0f), menu.transform.position);
        // Buttons depend on the stack: this one offers only fuel use and split, and moving is
        // locked while the menu is open.
        Assert.Equal("True False False False True", string.Join(" ", new[] { "UseFuel", "UseOxygen", "UseHull", "SendToCargo", "Split" }.Select(b => Shown(b))));
        Assert.False(CanMove);
        Mouse(100f, 1000f);
        // A left mouse press outside the menu closes it within two frames, unlocks moving and
        // clears the selected stack.
        Host.MouseButtonsDown.Add(0);
        Host.Frame(2);
        Assert.False(menu.gameObject.activeSelf);
        Assert.True(CanMove);
        Assert.Null(GameplayManager.Instance.SelectedResourceItem);

        // The Slot3 stack offers hull use instead of fuel; using it raises the hull to 90 after
        // sixty frames.
        Stack("Slot3Stack").PointerUp(R);
        Assert.True(Shown("UseHull") && !Shown("UseFuel"));
        menu.UseForHull();
        Host.Frame(60);
        Assert.Equal(90, Player.Hull);

        ResourceItem helium = Stack("CargoSlotStack");
        helium.PointerUp(R);
        // The cargo stack offers sending and fuel use but no split, and sending it places it in
        // Slot3.
        Assert.True(Shown("SendToCargo") && Shown("UseFuel") && !Shown("Split"));
        menu.SendToCargo();
        Host.Frame(60);
        Assert.Same(Slot("Slot3").transform, helium.transform.parent);

        // With the canvas as the current view, fuel use is no longer offered for the cargo stack.
        View.Instance.CurrentView = View.Instance.Canvas.transform;
        helium.PointerUp(R);
        Assert.False(Shown("UseFuel"));
    }

    [Fact]
    public void TechnologyMenuRepairsDismantlesAndInforms()
    {
        Game.InGame(RuntimePlatform.Android);
        ContextualMenu menu = View.Instance.ContextuelTechnologyMenu;
        TechnologyItem folder = Game.Find<TechnologyItem>("SpaceFolder");
        // The technology in Slot8 shows neither repair button, while the SpaceFolder in Slot7
        // shows both.
        Click("Slot8", R);
        Assert.False(Shown("Repair") || Shown("RepairOmega"));
        Click("Slot7", R);
        Assert.True(Shown("Repair") && Shown("RepairOmega"));
        var icons = menu.uiTechnology.ResourceRepairIcon;
        // Repair costs pair each icon with the text at the same index: 5 iron and 3 carbon.
        Assert.Equal("IronIconBuild 5 CarbonIconBuild 3", string.Join(" ", icons.Select((i, n) => i.sprite.name + " " + menu.uiTechnology.ResourceRepairText[n].text)));

        // Repairing sets the item working, leaves the Slot3 iron stack at 5 tons and confirms; a
        // working item no longer offers Repair.
        menu.RepareTechnology();
        Assert.True(folder.IsWorking);
        Assert.Equal(5, Stack("Slot3Stack").Tons);
        Assert.Equal("Repair completed", View.Instance.PopupConfirm.Message.text);
        Click("Slot7", R);
        Assert.False(Shown("Repair"));

        folder.IsWorking = false;
        // Two omega repairs and a frame leave the item working and Slot5 empty; with no omega
        // stack left, only the normal repair is offered.
        menu.RepareTechnologyWithOmega();
        menu.RepareTechnologyWithOmega();
        Host.Frame();
        Assert.True(folder.IsWorking && Slot("Slot5").Item == null);
        folder.IsWorking = false;
        Click("Slot7", R);
        Assert.True(Shown("Repair") && !Shown("RepairOmega"));

        menu.ShowTechnologyInformations();
        Assert.Same(folder, View.Instance.PopupTechnologyOptions.TechnologyItem);
        // Dismantling destroys the item, raises Slot3 from 5 to 9 tons, puts a 6 ton stack into
        // the empty Slot5, plays the Dismantle one-shot and reports the achievement.
        menu.DismantleTechnology();
        Host.Frame();
        Assert.True(folder == null);
        Assert.Equal(9, Stack("Slot3Stack").Tons);
        Assert.Null(Slot("Slot7").Item);
        Assert.Equal(6, ((ResourceItem)Slot("Slot5").Item).Tons);
        Assert.Equal("Dismantle", SoundReference.Instance.AudioSource.LastOneShot.name);
        Assert.True(Game.Printed("Achievement reported: achievement_dismantle_space_folder 100"));
    }
}
