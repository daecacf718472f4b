using System;

/// <summary>
/// Data about the ressource consumed to perform maintenance
/// </summary>
[Serializable]
public class ResourceMaintenance
{
    /// <summary>Maintenance type</summary>
    public SpaceShipResourceType Maintenance;
    /// <summary>Resource needed for the maintenance</summary>
    public Assets.Code.Model.ResourceType Resource;
    /// <summary>Quantity of resource needed</summary>
    public int Unit = 2;
    /// <summary> Do we display the resource?</summary>
    public bool Hide;
}
