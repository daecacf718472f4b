/// <summary>
/// Popup that records which TechnologyItem it was opened for before it shows.
/// </summary>
public class PopupTechnologyOptions : Popup
{
    public TechnologyItem TechnologyItem;

    public void Show(TechnologyItem technologyItem)
    {
        TechnologyItem = technologyItem;
        Show();
    }
}
