/*
 * Serializable planet data: an artifact flag and a resource list exposed by reference through
 * IHasResources, so changing the returned list changes the planet's own list.
 */
using System;
using System.Collections.Generic;
using Assets.Code.Model;

namespace Assets.Code.Model.SolarSystem
{
    [Serializable]
    public class PlanetInfo : IHasResources
    {
        private List<ResourceQuantity> _listResourceQuantity = new List<ResourceQuantity>();
        public bool HasArtifact;

        public List<ResourceQuantity> ListResourceQuantity
        {
            get
            {
                return _listResourceQuantity;
            }
        }
    }
}
