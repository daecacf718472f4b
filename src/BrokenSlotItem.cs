using UnityEngine;

/// <summary>
/// Broken slotitem that can be repared by space ship team
/// </summary>
public class BrokenSlotItem : SlotItem {
    /// <summary>
    /// Makes this item both the slot's Item and its child, centered at unit scale, and flags the
    /// slot as broken.
    /// </summary>
    public void Init(EmptySlot parentSlot)
    {
        this.transform.SetParent(parentSlot.transform);
        this.ParentSlot = parentSlot;
        this.ParentSlot.Item = this;
        this.IndexSlot = this.ParentSlot.Index;
        this.transform.localScale = Vector3.one;
        this.transform.localPosition = Vector3.zero;
        this.ParentSlot.IsBroken = true;
    }
    
}
