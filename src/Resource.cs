using Assets.Code.Model;
using UnityEngine;

/// <summary>
/// Data for one resource type; lookups use Find on Type, so only the first entry with a given Type
/// is ever used.
/// </summary>
public class Resource : MonoBehaviour {
    /// <summary>Type of resource : Could be keasiumPowder etc..</summary>
    public ResourceType Type;
    /// <summary>Abbreviation : i.e : Au, Fe, etc..</summary>
    public string abbreviation;
    /// <summary>Rarety by percentage</summary>
    public byte Rarity = 100;
    /// <summary>Is the resource a rare resource?</summary>
    public bool IsRare;
    /// <summary>Percentages found on a Gas planet</summary>
    public byte Gas;
    /// <summary>Percentages found on a rocky planet</summary>
    public byte Rocky;
    /// <summary>Percentages found on a habitable planet</summary>
    public byte Garden;
    /// <summary>Percentages found on the star</summary>
    public byte Star;
    /// <summary>Icon of the resource displayed in the interface</summary>
    public Sprite Icon;
    /// <summary> Construction icon of the resource</summary>
    public Sprite IconBuild;
    /// <summary>Icon maintenance</summary>
    public Sprite IconMaintenance;
}
