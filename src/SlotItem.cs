using UnityEngine;

/// <summary>
/// An item that sits in an EmptySlot.
/// </summary>
public class SlotItem : MonoBehaviour
{
    public EmptySlot ParentSlot;
    public int IndexSlot;

    /// <summary>
    /// Frees the slot when it still holds this item, then destroys the object.
    /// </summary>
    public void Destroy()
    {
        if (ParentSlot != null && ParentSlot.Item == this)
        {
            ParentSlot.Item = null;
        }
        Destroy(gameObject);
    }
}
