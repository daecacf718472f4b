using System.Collections.Generic;

/// <summary>
/// The embryo technologies aboard. Static, so it is kept across scene loads.
/// </summary>
public static class EmbryoManager
{
    public static List<TechnologyItem> Embryos = new List<TechnologyItem>();

    public static void Add(TechnologyItem technologyItem)
    {
        Embryos.Add(technologyItem);
    }

    public static void ResetAll()
    {
        Embryos.Clear();
    }
}
