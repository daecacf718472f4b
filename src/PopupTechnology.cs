/// <summary>
/// Build options for an empty slot.
/// </summary>
public class PopupTechnology : Popup
{
    public EmptySlot EmptySlot;

    public void ShowPopupBuildOptions(EmptySlot emptySlot)
    {
        EmptySlot = emptySlot;
        Show();
    }
}
