/// <summary>
/// PopupOptions casts indices to and from this enum, so the order is fixed.
/// </summary>
public enum Language
{
    fr,
    en,
    ru,
    de,
    es,
    pt,
    cn
}
