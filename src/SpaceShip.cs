using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Code.Model;
using UnityEngine;

/// <summary>
/// A ship and its cargo grid. Resource stacks hold at most 20 tons.
/// </summary>
public class SpaceShip : MonoBehaviour
{
    public const int MAX_TONS_BY_SLOT = 20;

    [Serializable]
    public class UI
    {
        /// <summary>The regular slots of the grid, caravan slots excluded.</summary>
        public List<EmptySlot> ListEmptySlot = new List<EmptySlot>();
    }

    public UI ui = new UI();
    /// <summary>Which resource feeds which gauge, and by how much.</summary>
    public List<ResourceMaintenance> ListResourceMaintenance = new List<ResourceMaintenance>();
    public ResourceItem ResourceItemPrefab;
    public BrokenSlotItem BrokenSlotItemPrefab;

    private void Start()
    {
        foreach (EmptySlot emptySlot in GetComponentsInChildren<EmptySlot>(true))
        {
            emptySlot.Init(this);
        }
        ui.ListEmptySlot.Sort(new EmptySlotComparer());
    }

    /// <summary>
    /// First slot with no item that is not broken, or null.
    /// </summary>
    public EmptySlot GetEmptySlot()
    {
        return ui.ListEmptySlot.Find(s => s.Item == null && !s.IsBroken);
    }

    /// <summary>
    /// First slot whose stack of this type has room, else the first empty slot.
    /// </summary>
    public EmptySlot GetResourceItemForNewResource(ResourceType resourceType)
    {
        ResourceItem resourceItem = Stacks(resourceType).Find(r => r.Tons < MAX_TONS_BY_SLOT);
        return resourceItem != null ? resourceItem.ParentSlot : GetEmptySlot();
    }

    /// <summary>
    /// Tops up the stacks of this type, then makes new stacks in empty slots. Returns the tons
    /// left with no room.
    /// </summary>
    public int AddResource(ResourceType resourceType, int tons)
    {
        int left = tons;
        foreach (ResourceItem resourceItem in Stacks(resourceType).Where(r => r.Tons < MAX_TONS_BY_SLOT))
        {
            int added = Mathf.Min(MAX_TONS_BY_SLOT - resourceItem.Tons, left);
            resourceItem.NewQuantity(resourceItem.Tons + added);
            left -= added;
        }

        while (left > 0)
        {
            EmptySlot emptySlot = GetEmptySlot();
            if (emptySlot == null)
            {
                break;
            }
            int stack = Mathf.Min(MAX_TONS_BY_SLOT, left);
            ResourceItem resourceItem = Instantiate(ResourceItemPrefab);
            resourceItem.Init(emptySlot, resourceType, stack);
            resourceItem.transform.SetParent(emptySlot.transform);
            resourceItem.transform.localScale = Vector3.one;
            resourceItem.transform.localPosition = Vector3.zero;
            left -= stack;
        }
        return left;
    }

    public bool HasResourceQuantity(ResourceType resourceType, int tons)
    {
        return Stacks(resourceType).Sum(r => r.Tons) >= tons;
    }

    /// <summary>
    /// Pays the first ToRepair entry the cargo can afford; the technology then works.
    /// </summary>
    public void RepareTechnology(TechnologyItem technologyItem)
    {
        foreach (TechnologyResource cost in technologyItem.Technology.ToRepair)
        {
            if (HasResourceQuantity(cost.ResourceType, cost.Quantity))
            {
                TakeResource(cost.ResourceType, cost.Quantity);
                technologyItem.IsWorking = true;
                return;
            }
        }
    }

    public void RepareTechnologyWithOmega(TechnologyItem technologyItem)
    {
        if (HasResourceQuantity(ResourceType.Omega, 1))
        {
            TakeResource(ResourceType.Omega, 1);
            technologyItem.IsWorking = true;
        }
    }

    /// <summary>
    /// Takes tons from the stacks of this type in slot order; an emptied stack is removed.
    /// </summary>
    private void TakeResource(ResourceType resourceType, int tons)
    {
        int left = tons;
        foreach (ResourceItem resourceItem in Stacks(resourceType))
        {
            int taken = Mathf.Min(resourceItem.Tons, left);
            resourceItem.NewQuantity(resourceItem.Tons - taken);
            left -= taken;
            if (resourceItem.Tons == 0)
            {
                resourceItem.Destroy();
            }
        }
    }

    /// <summary>
    /// The stacks of this type in the regular slots, in slot order.
    /// </summary>
    private List<ResourceItem> Stacks(ResourceType resourceType)
    {
        return ui.ListEmptySlot.Select(s => s.Item as ResourceItem).Where(r => r != null && r.Resource != null && r.Resource.Type == resourceType).ToList();
    }
}
