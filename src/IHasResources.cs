/*
 * Contract for objects that expose a list of resource quantities, such as PlanetInfo.
 */
using System.Collections.Generic;
using Assets.Code.Model;

namespace Assets.Code.Model.SolarSystem
{
    public interface IHasResources
    {
        List<ResourceQuantity> ListResourceQuantity { get; }
    }
}
