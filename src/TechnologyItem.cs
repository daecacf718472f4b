using Assets.Code.Model;
using UnityEngine;

/// <summary>
/// A technology installed in a slot of the ship.
/// </summary>
public class TechnologyItem : SlotItem
{
    public Technology Technology;
    public bool IsWorking;

    private void Start()
    {
        if (Technology != null && Technology.Type == TechnologyType.Embryo)
        {
            EmbryoManager.Add(this);
        }
    }

    /// <summary>
    /// Dismantled (false): the ship gets the ToScavenge resources. Broken (true): a BrokenSlotItem
    /// from the ship's prefab takes the slot.
    /// </summary>
    public void Destroy(bool broken)
    {
        EmptySlot slot = ParentSlot;
        SpaceShip spaceShip = slot != null ? slot.SpaceShip : null;

        Destroy();

        if (spaceShip == null)
        {
            return;
        }
        if (broken)
        {
            BrokenSlotItem brokenSlotItem = Instantiate(spaceShip.BrokenSlotItemPrefab);
            brokenSlotItem.Init(slot);
        }
        else if (Technology != null)
        {
            foreach (TechnologyResource technologyResource in Technology.ToScavenge)
            {
                spaceShip.AddResource(technologyResource.ResourceType, technologyResource.Quantity);
            }
        }
    }
}
